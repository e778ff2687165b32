/// <summary>
/// The native types Module1 works on. The host allocates these blocks; the managed code reads and
/// writes them by byte offset in their 32-bit layout, so they are declared opaque here.
/// </summary>
public struct CFormManager
{
}

public struct CLogManager
{
}

public struct CNewNCFSimulator
{
}

public struct CNewNCSimulatorImp
{
}

/// <summary>
/// One 96-byte result record: int sequence number at 0, time at 8, four positions at 16 to 40,
/// four speeds at 48 to 72 (doubles), four int axis flags at 80 to 92.
/// </summary>
public struct SIM_DATA
{
}

/// <summary>
/// Per-axis parameter block of 240 bytes; the unit exponent is the ushort at +64.
/// </summary>
public struct _C_IS_PAR_AXIS_
{
}

public struct _NC_C_MC_MEMDATA_NEWNC_
{
}

public struct HWND__
{
}

public struct _EXCEPTION_POINTERS
{
}

public struct CCommandInterpreter
{
    public enum LastErrorType
    {
        CE_ERROR_ALARM_OFF,
        CE_ERROR_INPUTSTP,
        CE_ERROR_PARAMNG,
        CE_ERROR_COMMANDNG,
        CE_ERROR_INPUTSTP2
    }

    public enum LastWarningType
    {
        CW_WARNING_NOT,
        CW_WARNING_INPUTSTP,
        CW_WARNING_INPUTSTP2
    }
}

/// <summary>
/// The host's callback interface. RequestNewCommandData is a
/// delegate*&lt;INCSimulatorNotice*, void&gt; kept as void*, since Mono cannot lay out a struct
/// with a function-pointer field.
/// </summary>
public unsafe struct INCSimulatorNotice
{
    public void* RequestNewCommandData;
}
