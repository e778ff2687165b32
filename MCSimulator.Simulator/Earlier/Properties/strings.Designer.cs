namespace MCSimulator.Simulator.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MCSimulator.Simulator.Properties.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        internal static string CommandLine {
            get {
                return ResourceManager.GetString("CommandLine", resourceCulture);
            }
        }
        internal static string ConstantSpeed {
            get {
                return ResourceManager.GetString("ConstantSpeed", resourceCulture);
            }
        }
        internal static string Error1 {
            get {
                return ResourceManager.GetString("Error1", resourceCulture);
            }
        }
        internal static string Error2 {
            get {
                return ResourceManager.GetString("Error2", resourceCulture);
            }
        }
        internal static string Error3 {
            get {
                return ResourceManager.GetString("Error3", resourceCulture);
            }
        }
        internal static string Error4 {
            get {
                return ResourceManager.GetString("Error4", resourceCulture);
            }
        }
        internal static string FourAxis {
            get {
                return ResourceManager.GetString("FourAxis", resourceCulture);
            }
        }
        internal static string FourAxisSpeed {
            get {
                return ResourceManager.GetString("FourAxisSpeed", resourceCulture);
            }
        }
        internal static string HalfSpeed {
            get {
                return ResourceManager.GetString("HalfSpeed", resourceCulture);
            }
        }
        internal static string HorizontalAxis {
            get {
                return ResourceManager.GetString("HorizontalAxis", resourceCulture);
            }
        }
        internal static string OneAxis {
            get {
                return ResourceManager.GetString("OneAxis", resourceCulture);
            }
        }
        internal static string OneAxisSpeed {
            get {
                return ResourceManager.GetString("OneAxisSpeed", resourceCulture);
            }
        }
        internal static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        internal static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        internal static string SpeedDisp {
            get {
                return ResourceManager.GetString("SpeedDisp", resourceCulture);
            }
        }
        internal static string SyntheticSpeed {
            get {
                return ResourceManager.GetString("SyntheticSpeed", resourceCulture);
            }
        }
        internal static string ThreeAxis {
            get {
                return ResourceManager.GetString("ThreeAxis", resourceCulture);
            }
        }
        internal static string ThreeAxisSpeed {
            get {
                return ResourceManager.GetString("ThreeAxisSpeed", resourceCulture);
            }
        }
        internal static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        internal static string TitleBar {
            get {
                return ResourceManager.GetString("TitleBar", resourceCulture);
            }
        }
        internal static string Tracks {
            get {
                return ResourceManager.GetString("Tracks", resourceCulture);
            }
        }
        internal static string TwiceSpeed {
            get {
                return ResourceManager.GetString("TwiceSpeed", resourceCulture);
            }
        }
        internal static string TwoAxis {
            get {
                return ResourceManager.GetString("TwoAxis", resourceCulture);
            }
        }
        internal static string TwoAxisSpeed {
            get {
                return ResourceManager.GetString("TwoAxisSpeed", resourceCulture);
            }
        }
        internal static string TypeAcceleration {
            get {
                return ResourceManager.GetString("TypeAcceleration", resourceCulture);
            }
        }
        internal static string TypeFixedSpeed {
            get {
                return ResourceManager.GetString("TypeFixedSpeed", resourceCulture);
            }
        }
        internal static string TypeInch {
            get {
                return ResourceManager.GetString("TypeInch", resourceCulture);
            }
        }
        internal static string TypeMillimeter {
            get {
                return ResourceManager.GetString("TypeMillimeter", resourceCulture);
            }
        }
        internal static string TypePulse {
            get {
                return ResourceManager.GetString("TypePulse", resourceCulture);
            }
        }
        internal static string TypeTime {
            get {
                return ResourceManager.GetString("TypeTime", resourceCulture);
            }
        }
        internal static string UsedFourAxis {
            get {
                return ResourceManager.GetString("UsedFourAxis", resourceCulture);
            }
        }
        internal static string UsedOneAxis {
            get {
                return ResourceManager.GetString("UsedOneAxis", resourceCulture);
            }
        }
        internal static string UsedThreeAxis {
            get {
                return ResourceManager.GetString("UsedThreeAxis", resourceCulture);
            }
        }
        internal static string UsedTwoAxis {
            get {
                return ResourceManager.GetString("UsedTwoAxis", resourceCulture);
            }
        }
        internal static string VerticalAxis {
            get {
                return ResourceManager.GetString("VerticalAxis", resourceCulture);
            }
        }
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        internal static string XAxis {
            get {
                return ResourceManager.GetString("XAxis", resourceCulture);
            }
        }
        internal static string XCoordinate {
            get {
                return ResourceManager.GetString("XCoordinate", resourceCulture);
            }
        }
        internal static string YAxis {
            get {
                return ResourceManager.GetString("YAxis", resourceCulture);
            }
        }
        internal static string YCoordinate {
            get {
                return ResourceManager.GetString("YCoordinate", resourceCulture);
            }
        }
    }
}
