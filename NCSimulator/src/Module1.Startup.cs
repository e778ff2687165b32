using System;
using System.Runtime.InteropServices;

/// <summary>
/// The C++/CLI start-up names Module1.cs uses. A C# assembly has no module constructor that runs
/// them, so they only take effect when the host calls the start-up routines itself.
/// </summary>
internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;

    internal static __enative_startup_state __native_startup_state;

    internal static bool perProcessInitialized;

    internal static bool nativeInitialized;

    internal static bool needsCexit;

    internal static int loaderCount;

    internal static uint __exit_list_size_m;

    // Begin and end of the process-level at-exit list. They are void* rather than
    // delegate*<void>*, because Mono aborts when it compiles a method using that type.
    internal unsafe static void* __onexitbegin_m;

    internal unsafe static void* __onexitend_m;

    // A C# module has no per-process or native initialisers.
    internal static bool HasPerProcessInitializers()
    {
        return false;
    }

    internal static bool HasNativeInitializers()
    {
        return false;
    }

    internal static void InitializeProcessExitList()
    {
        _initatexit_m();
    }

    internal unsafe static void DoInitialization(Startup.LanguageSupport* pInitValue)
    {
        vtablesState = Startup.Progress.State.Completed;
        InitializeDefaultAppDomain(pInitValue);
        nativeState = Startup.Progress.State.Completed;
        perProcessState = Startup.Progress.State.Completed;
        _initatexit_app_domain();
        perAppDomainState = Startup.Progress.State.Completed;
        RegisterUnloadEvents(pInitValue);
        isInitialized = 1;
    }

    internal unsafe static void UninitializeDefaultAppDomain()
    {
        UninitializeProcess(null);
    }

    internal static ValueType FindDomainCookie()
    {
        return GetDomainCookie();
    }

    internal unsafe static void StoreDomainCookie(object value)
    {
        domainCookieHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static void FreeDomainCookie()
    {
        if (domainCookieHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(domainCookieHandle)).Free();
            domainCookieHandle = null;
        }
    }

    internal unsafe static void _app_exit_callback()
    {
        void* begin = __onexitbegin_app_domain;
        void* end = __onexitend_app_domain;
        __onexitbegin_app_domain = null;
        __onexitend_app_domain = null;
        RunExitList(begin, end);
    }

    internal unsafe static void _exit_callback()
    {
        void* begin = __onexitbegin_m;
        void* end = __onexitend_m;
        __onexitbegin_m = null;
        __onexitend_m = null;
        RunExitList(begin, end);
    }

    /// <summary>
    /// Calls the encoded function pointers of an at-exit list in reverse order of registration,
    /// then frees the list.
    /// </summary>
    private unsafe static void RunExitList(void* encodedBegin, void* encodedEnd)
    {
        if (encodedBegin == null)
        {
            return;
        }
        var begin = (void**)_decode_pointer(encodedBegin);
        var end = (void**)_decode_pointer(encodedEnd);
        while (--end >= begin)
        {
            var function = _decode_pointer(*end);
            if (function != null && function != _encoded_null())
            {
                ((delegate*<void>)function)();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
    }

    // Native routines of the simulator: ReloadTask tells the native side which task to simulate
    // again, DestructSimulator destroys the simulator facade.
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, EntryPoint = "fr", SetLastError = true)]
    internal static extern void ReloadTask(int pThis, int nTaskNo);

    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, EntryPoint = "fp", SetLastError = true)]
    internal unsafe static extern void DestructSimulator(CNewNCFSimulator* pThis);

    internal static class Startup
    {
        internal static class Progress
        {
            internal enum State
            {
                NotStarted,
                Started,
                Completed
            }
        }

        internal struct LanguageSupport
        {
        }

        internal struct ThisModule
        {
        }
    }

    // GCHandle holders, read and written through (int*) casts.
    internal struct MessageHolder
    {
    }

    internal struct FormHolder
    {
    }

    internal struct ArgsHolder
    {
    }

    internal struct ParentWindowHolder
    {
    }

    internal struct LogHolder
    {
    }

    internal struct DataHolder
    {
    }

    internal enum __enative_startup_state
    {
        __uninitialized,
        __initializing,
        __initialized
    }
}
