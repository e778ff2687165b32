namespace MCSimulator.Simulator.Properties
{
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class strings
	{
		
		private static System.Resources.ResourceManager resourceMan;
		
		private static System.Globalization.CultureInfo resourceCulture;
		
		internal strings()
		{
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("MCSimulator.Simulator.Properties.strings", typeof(strings).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		internal static string Axis
		{
			get
			{
				return ResourceManager.GetString("Axis", resourceCulture);
			}
		}
		
		internal static string CommandLine
		{
			get
			{
				return ResourceManager.GetString("CommandLine", resourceCulture);
			}
		}
		
		internal static string ConstantSpeed
		{
			get
			{
				return ResourceManager.GetString("ConstantSpeed", resourceCulture);
			}
		}
		
		internal static string EightAxis
		{
			get
			{
				return ResourceManager.GetString("EightAxis", resourceCulture);
			}
		}
		
		internal static string EightAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("EightAxisSpeed", resourceCulture);
			}
		}
		
		internal static string ElevenAxis
		{
			get
			{
				return ResourceManager.GetString("ElevenAxis", resourceCulture);
			}
		}
		
		internal static string ElevenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("ElevenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string Error1
		{
			get
			{
				return ResourceManager.GetString("Error1", resourceCulture);
			}
		}
		
		internal static string Error2
		{
			get
			{
				return ResourceManager.GetString("Error2", resourceCulture);
			}
		}
		
		internal static string Error3
		{
			get
			{
				return ResourceManager.GetString("Error3", resourceCulture);
			}
		}
		
		internal static string Error4
		{
			get
			{
				return ResourceManager.GetString("Error4", resourceCulture);
			}
		}
		
		internal static string Error5
		{
			get
			{
				return ResourceManager.GetString("Error5", resourceCulture);
			}
		}
		
		internal static string FifteenAxis
		{
			get
			{
				return ResourceManager.GetString("FifteenAxis", resourceCulture);
			}
		}
		
		internal static string FifteenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("FifteenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string FiveAxis
		{
			get
			{
				return ResourceManager.GetString("FiveAxis", resourceCulture);
			}
		}
		
		internal static string FiveAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("FiveAxisSpeed", resourceCulture);
			}
		}
		
		internal static string FourAxis
		{
			get
			{
				return ResourceManager.GetString("FourAxis", resourceCulture);
			}
		}
		
		internal static string FourAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("FourAxisSpeed", resourceCulture);
			}
		}
		
		internal static string FourteenAxis
		{
			get
			{
				return ResourceManager.GetString("FourteenAxis", resourceCulture);
			}
		}
		
		internal static string FourteenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("FourteenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string HalfSpeed
		{
			get
			{
				return ResourceManager.GetString("HalfSpeed", resourceCulture);
			}
		}
		
		internal static string HorizontalAxis
		{
			get
			{
				return ResourceManager.GetString("HorizontalAxis", resourceCulture);
			}
		}
		
		internal static string NineAxis
		{
			get
			{
				return ResourceManager.GetString("NineAxis", resourceCulture);
			}
		}
		
		internal static string NineAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("NineAxisSpeed", resourceCulture);
			}
		}
		
		internal static string OneAxis
		{
			get
			{
				return ResourceManager.GetString("OneAxis", resourceCulture);
			}
		}
		
		internal static string OneAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("OneAxisSpeed", resourceCulture);
			}
		}
		
		internal static string Position
		{
			get
			{
				return ResourceManager.GetString("Position", resourceCulture);
			}
		}
		
		internal static string SevenAxis
		{
			get
			{
				return ResourceManager.GetString("SevenAxis", resourceCulture);
			}
		}
		
		internal static string SevenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("SevenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string SixAxis
		{
			get
			{
				return ResourceManager.GetString("SixAxis", resourceCulture);
			}
		}
		
		internal static string SixAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("SixAxisSpeed", resourceCulture);
			}
		}
		
		internal static string SixteenAxis
		{
			get
			{
				return ResourceManager.GetString("SixteenAxis", resourceCulture);
			}
		}
		
		internal static string SixteenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("SixteenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string Speed
		{
			get
			{
				return ResourceManager.GetString("Speed", resourceCulture);
			}
		}
		
		internal static string SpeedDisp
		{
			get
			{
				return ResourceManager.GetString("SpeedDisp", resourceCulture);
			}
		}
		
		internal static string SyntheticSpeed
		{
			get
			{
				return ResourceManager.GetString("SyntheticSpeed", resourceCulture);
			}
		}
		
		internal static string TenAxis
		{
			get
			{
				return ResourceManager.GetString("TenAxis", resourceCulture);
			}
		}
		
		internal static string TenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("TenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string ThirteenAxis
		{
			get
			{
				return ResourceManager.GetString("ThirteenAxis", resourceCulture);
			}
		}
		
		internal static string ThirteenAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("ThirteenAxisSpeed", resourceCulture);
			}
		}
		
		internal static string ThreeAxis
		{
			get
			{
				return ResourceManager.GetString("ThreeAxis", resourceCulture);
			}
		}
		
		internal static string ThreeAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("ThreeAxisSpeed", resourceCulture);
			}
		}
		
		internal static string Time
		{
			get
			{
				return ResourceManager.GetString("Time", resourceCulture);
			}
		}
		
		internal static string TitleBar
		{
			get
			{
				return ResourceManager.GetString("TitleBar", resourceCulture);
			}
		}
		
		internal static string Tracks
		{
			get
			{
				return ResourceManager.GetString("Tracks", resourceCulture);
			}
		}
		
		internal static string TwelveAxis
		{
			get
			{
				return ResourceManager.GetString("TwelveAxis", resourceCulture);
			}
		}
		
		internal static string TwelveAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("TwelveAxisSpeed", resourceCulture);
			}
		}
		
		internal static string TwiceSpeed
		{
			get
			{
				return ResourceManager.GetString("TwiceSpeed", resourceCulture);
			}
		}
		
		internal static string TwoAxis
		{
			get
			{
				return ResourceManager.GetString("TwoAxis", resourceCulture);
			}
		}
		
		internal static string TwoAxisSpeed
		{
			get
			{
				return ResourceManager.GetString("TwoAxisSpeed", resourceCulture);
			}
		}
		
		internal static string TypeAcceleration
		{
			get
			{
				return ResourceManager.GetString("TypeAcceleration", resourceCulture);
			}
		}
		
		internal static string TypeFixedSpeed
		{
			get
			{
				return ResourceManager.GetString("TypeFixedSpeed", resourceCulture);
			}
		}
		
		internal static string TypeInch
		{
			get
			{
				return ResourceManager.GetString("TypeInch", resourceCulture);
			}
		}
		
		internal static string TypeMillimeter
		{
			get
			{
				return ResourceManager.GetString("TypeMillimeter", resourceCulture);
			}
		}
		
		internal static string TypePulse
		{
			get
			{
				return ResourceManager.GetString("TypePulse", resourceCulture);
			}
		}
		
		internal static string TypeTime
		{
			get
			{
				return ResourceManager.GetString("TypeTime", resourceCulture);
			}
		}
		
		internal static string UsedFourAxis
		{
			get
			{
				return ResourceManager.GetString("UsedFourAxis", resourceCulture);
			}
		}
		
		internal static string UsedOneAxis
		{
			get
			{
				return ResourceManager.GetString("UsedOneAxis", resourceCulture);
			}
		}
		
		internal static string UsedThreeAxis
		{
			get
			{
				return ResourceManager.GetString("UsedThreeAxis", resourceCulture);
			}
		}
		
		internal static string UsedTwoAxis
		{
			get
			{
				return ResourceManager.GetString("UsedTwoAxis", resourceCulture);
			}
		}
		
		internal static string VerticalAxis
		{
			get
			{
				return ResourceManager.GetString("VerticalAxis", resourceCulture);
			}
		}
		
		internal static string Warning
		{
			get
			{
				return ResourceManager.GetString("Warning", resourceCulture);
			}
		}
		
		internal static string XAxis
		{
			get
			{
				return ResourceManager.GetString("XAxis", resourceCulture);
			}
		}
		
		internal static string XCoordinate
		{
			get
			{
				return ResourceManager.GetString("XCoordinate", resourceCulture);
			}
		}
		
		internal static string YAxis
		{
			get
			{
				return ResourceManager.GetString("YAxis", resourceCulture);
			}
		}
		
		internal static string YCoordinate
		{
			get
			{
				return ResourceManager.GetString("YCoordinate", resourceCulture);
			}
		}
	}
}
