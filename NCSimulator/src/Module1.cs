/*
 * Bridges native C++ module startup and shutdown with managed code, and drives the simulator's
 * Windows Forms window for native callers. Initialize raises a shared loader count and
 * OnDomainUnload and Cleanup lower it; only the last loader uninitializes the default app domain,
 * and failures report the message last stored in the MessageHolder handle. Native objects such as
 * CFormManager keep GCHandle values as 32-bit integers at fixed byte offsets, which the accessors
 * turn back into the form, ManageClass or logger. Simulation records arrive as pointer arrays that
 * CreateDataTable copies into a DataTable and ApplyUnitMultiplier rescales in place.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Guards the one-time uninitialization in OnDomainUnload: Interlocked.Exchange sets it to 1,
    /// and only the call that sees the old value 0 proceeds. ResetUninitialized sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int isUninitialized;

    [FixedAddressValueType]
    internal static Startup.Progress.State vtablesState;

    [FixedAddressValueType]
    internal static bool nativeFromCctorInitialized;

    [FixedAddressValueType]
    internal static Startup.Progress.State nativeState;

    /// <summary>
    /// Must be nonzero for OnDomainUnload to do anything. ResetInitialized puts it back to 0, after
    /// which unload events are ignored.
    /// </summary>
    [FixedAddressValueType]
    internal static int isInitialized;

    [FixedAddressValueType]
    internal static Startup.Progress.State perProcessState;

    [FixedAddressValueType]
    internal static Startup.Progress.State perAppDomainState;

    /// <summary>
    /// Capacity of the app-domain exit list, counted in entries. _initatexit_app_domain sets it to
    /// 32 when it allocates the 128-byte list.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start and current end of the exit list, both stored in encoded form through _encode_pointer.
    /// Equal values mean the list holds no entries.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// GCHandle for the domain cookie, kept as a raw pointer. Null means no cookie, and
    /// GetDomainCookie reports that by returning null.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* domainCookieHandle;

    /// <summary>
    /// Counts AddDomainReference calls not yet matched by ReleaseDomainReference. Reaching 0 frees
    /// the cookie.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainReferenceCount;

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe extern static void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void _amsg_exit(int p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("kernel32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void ThrowModuleLoadException(string p0, Exception p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void ThrowModuleLoadException(string p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void RaiseLoadError();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void RegisterModuleUninitializer(EventHandler p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void terminate();

    /// <summary>
    /// _encode_pointer and _decode_pointer work as a pair: pointers stored in the exit-list fields
    /// are kept encoded and must be decoded before use.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _encode_pointer(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _decode_pointer(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _encoded_null();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void delete(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void ReleaseNativeObject(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe static extern void* DestroyCommandInterpreter(CCommandInterpreter* pThis, uint flags);

    /// <summary>
    /// Uses the thiscall convention, so pThis is object storage that the caller supplies, and the
    /// returned pointer is the constructed object.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern CCommandInterpreter* ConstructCommandInterpreter(CCommandInterpreter* pThis, CLogger* log);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern void DestructCommandInterpreter(CCommandInterpreter* pThis);

    /// <summary>
    /// Results come back through the pointer parameters: total_count, the record pointer array
    /// written through pOutData, and the over-travel flag.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern int InterpretCommands(CCommandInterpreter* pThis, _NC_C_MC_MEMDATA_NEWNC_* pRead_Memory, int sequence_no, int mode, int* total_count, SIM_DATA*** pOutData, int* isOverTravel);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern int GetInterpreterError(CCommandInterpreter* pThis);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* @new(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern int GetLoggerState(CLogger* pThis);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("NCSimulatorNative", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
    public unsafe static extern int SetLoggerState(CLogger* pThis, int value);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("user32", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public unsafe static extern int MessageBoxW(HWND__* p0, char* p1, char* p2, uint p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe static extern void* AllocateArray(uint p0);

    /// <summary>
    /// Decides from the recorded DllMain reasons whether code is running outside DllMain. A value
    /// of uint.MaxValue means no reason is recorded.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOutsideDllMain()
    {
        // No DllMain reason is recorded, so no DllMain call is in progress.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        // A recorded vcclrit reason also counts as being outside DllMain.
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        // Only the reasons 0 and 1 count as inside DllMain. For example, a reason of 2 returns
        // true.
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Returns 0 and changes no state.
    /// </summary>
    internal static unsafe int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Initialization counts as pending in two cases. Either per-process initializers exist and
    /// have not run, or native initializers exist, have not run, and the native startup state is
    /// still at its default, so native startup has not begun.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationPending()
    {
        return (HasPerProcessInitializers() && !perProcessInitialized) || (HasNativeInitializers() && !nativeInitialized && __native_startup_state == default(__enative_startup_state));
    }

    /// <summary>
    /// Clearing this makes OnDomainUnload skip its work, because that method requires isInitialized
    /// to be nonzero.
    /// </summary>
    internal static void ResetInitialized()
    {
        isInitialized = 0;
    }

    /// <summary>
    /// Lets OnDomainUnload run its one-shot uninitialization again.
    /// </summary>
    internal static void ResetUninitialized()
    {
        isUninitialized = 0;
    }

    internal static void ResetNativeFromCctor()
    {
        nativeFromCctorInitialized = false;
    }

    internal static void ResetPerProcessState()
    {
        perProcessState = default(Startup.Progress.State);
    }

    internal static void ResetNativeState()
    {
        nativeState = default(Startup.Progress.State);
    }

    internal static void ResetPerAppDomainState()
    {
        perAppDomainState = default(Startup.Progress.State);
    }

    internal static void ResetVtablesState()
    {
        vtablesState = default(Startup.Progress.State);
    }

    /// <summary>
    /// The message is set before the step. If InitializeProcessExitList throws, Initialize then
    /// reports this text instead of the generic one.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(Startup.LanguageSupport* pInitValue)
    {
        SetStringHandle((MessageHolder*)pInitValue, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeProcessExitList();
    }

    /// <summary>
    /// Sets the failure message first, then registers OnDomainUnload as the module uninitializer,
    /// so an unload runs the loader-count logic.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void RegisterUnloadEvents(Startup.LanguageSupport* pInitValue)
    {
        SetStringHandle((MessageHolder*)pInitValue, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
    }

    internal static void CallAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears the per-process and native flags. _cexit runs at most once
    /// because needsCexit is cleared after it. Resetting the native startup state to its default
    /// lets IsInitializationPending treat native startup as not begun. Returns 0.
    /// </summary>
    internal unsafe static int UninitializeProcess(void* cookie)
    {
        _exit_callback();
        perProcessInitialized = false;
        if (needsCexit)
        {
            _cexit();
            __native_startup_state = default(__enative_startup_state);
            needsCexit = false;
        }
        nativeInitialized = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once while isInitialized stays nonzero, because the exchange on isUninitialized
    /// lets only the first caller through.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        if (isInitialized != 0 && Interlocked.Exchange(ref isUninitialized, 1) == 0)
        {
            // The count is decremented first, so the app-exit callback runs for every loader while
            // only the loader that brings the count to 0 tears down the default app domain. For
            // example, with two loaders the first unload takes the count from 2 to 1 and skips
            // uninitialization; the second takes it to 0 and runs it.
            var lastLoader = Interlocked.Decrement(ref loaderCount) == 0;
            _app_exit_callback();
            if (lastLoader)
            {
                UninitializeDefaultAppDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the loader registration made by Initialize after a failed initialization. It uses the
    /// same decrement-and-last-loader rule as OnDomainUnload.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Cleanup(Startup.LanguageSupport* pInitValue, Exception innerException)
    {
        try
        {
            var lastLoader = Interlocked.Decrement(ref loaderCount) == 0;
            CallAppExitCallback();
            if (lastLoader)
            {
                UninitializeDefaultAppDomain();
            }
        }
        catch (Exception ex)
        {
            // A failure during cleanup is reported together with the original initialization
            // failure rather than replacing it.
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Registers this load in loaderCount, then runs DoInitialization. On any failure it undoes the
    /// registration through Cleanup and raises a load error. That error carries the message most
    /// recently stored in the MessageHolder, so the text names the phase that failed.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void Initialize(Startup.LanguageSupport* pInitValue)
    {
        var registeredLoader = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringHandle((MessageHolder*)pInitValue, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in the finally block of an empty try inside a constrained region,
            // so a thread abort cannot fall between the increment and setting registeredLoader.
            // The flag therefore always matches whether the count was raised.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref loaderCount);
                registeredLoader = true;
            }
            DoInitialization(pInitValue);
        }
        catch (Exception ex)
        {
            // Cleanup runs only if the count was raised, so a failure before registration does not
            // decrement a count that was never incremented.
            if (registeredLoader)
            {
                Cleanup(pInitValue, ex);
            }
            ThrowModuleLoadException(GetStringHandle((MessageHolder*)pInitValue), ex);
        }
        catch
        {
            if (registeredLoader)
            {
                Cleanup(pInitValue, null);
            }
            ThrowModuleLoadException(GetStringHandle((MessageHolder*)pInitValue), null);
        }
    }

    /// <summary>
    /// Allocates the message handle inside the caller's storage and returns the same pointer. This
    /// must come before any SetStringHandle or GetStringHandle call on that storage.
    /// </summary>
    internal unsafe static Startup.LanguageSupport* ConstructLanguageSupport(Startup.LanguageSupport* pInitValue)
    {
        AllocStringHandle((MessageHolder*)pInitValue);
        return pInitValue;
    }

    internal unsafe static void DestructLanguageSupport(Startup.LanguageSupport* pInitValue)
    {
        FreeStringHandle((MessageHolder*)pInitValue);
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and writes its value as an integer into the first 4
    /// bytes of the holder. Later Set, Get and Free calls read it back from there.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static MessageHolder* AllocStringHandle(MessageHolder* messageHolderPtr)
    {
        var address = unchecked((IntPtr)GCHandle.Alloc(null));
        *(int*)messageHolderPtr = unchecked((int)address);
        return messageHolderPtr;
    }

    /// <summary>
    /// Frees the handle and writes 0 back, so the holder no longer names a released handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeStringHandle(MessageHolder* messageHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)messageHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)messageHolderPtr = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle, so the holder keeps the same handle value while
    /// the message changes.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static MessageHolder* SetStringHandle(MessageHolder* messageHolderPtr, string message)
    {
        var intPtr = new IntPtr(*(int*)messageHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Target = message;
        return messageHolderPtr;
    }

    /// <summary>
    /// Returns null if no message has been set since the handle was allocated.
    /// </summary>
    internal unsafe static string GetStringHandle(MessageHolder* messageHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)messageHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Returns the GCHandle boxed as a ValueType, or null when no cookie handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetDomainCookie()
    {
        if (domainCookieHandle != null)
        {
            var intPtr = new IntPtr(domainCookieHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasDomainCookie()
    {
        return FindDomainCookie() != null;
    }

    /// <summary>
    /// The first reference creates a fresh object as the cookie and resets the count to 0 before
    /// the increment. After the first call the count is therefore 1.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void AddDomainReference()
    {
        if (!HasDomainCookie())
        {
            var value = new object();
            domainCookieHandle = null;
            StoreDomainCookie(value);
            domainReferenceCount = 0;
        }
        domainReferenceCount++;
    }

    /// <summary>
    /// Adds a reference whether or not a cookie results, then reports whether a cookie now exists.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireDomainCookie()
    {
        AddDomainReference();
        return HasDomainCookie();
    }

    /// <summary>
    /// The cookie is freed only when the count moves to exactly 0. For example, going from 2 to 1
    /// keeps the cookie, and going from 1 to 0 frees it.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseDomainReference()
    {
        domainReferenceCount--;
        if (domainReferenceCount == 0)
        {
            FreeDomainCookie();
        }
    }

    /// <summary>
    /// Allocates a 128-byte exit list sized as 32 entries of 4 bytes each. Its encoded start is
    /// stored as both begin and end, which marks the list empty. Returns 1 on success and 0 when no
    /// domain cookie is acquired, in which case nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        var result = 0;
        if (AcquireDomainCookie())
        {
            var intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = _encode_pointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Does the same allocation as _initatexit_m but into the app-domain fields. It returns 1 even
    /// when no cookie is acquired and nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (AcquireDomainCookie())
        {
            var intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(Startup.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the value of methodToken as a metadata token, resolves it against this module and
    /// returns the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        var moduleHandle = GetThisModuleHandle();
        var methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        var functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Writes nValue as a 32-bit integer at byte offset 201428 inside the simulator object. The
    /// caller must pass a pointer to an object at least that large.
    /// </summary>
    internal unsafe static void SetSimulatorField(CNewNCFSimulator* pThis, int nValue)
    {
        *(int*)((byte*)pThis + 201428) = nValue;
    }

    /// <summary>
    /// Expects the GCHandles at offsets 4, 8 and 12 of the form manager to be allocated already. It
    /// stores a new MainForm in the handle at 4, wraps that form in a MainFormListener stored at
    /// 12, and subscribes the ManageClass held at 8 to the form's ReloadEvent. Each access reads
    /// the handle value again from the native object.
    /// </summary>
    internal static unsafe void CreateMainForm(CFormManager* pThis, MCLogger log)
    {
        var mainForm = new MCSimulator.Simulator.MainForm(log);
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        gcHandle2.Target = mainForm;
        var intPtr2 = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle4 = (GCHandle)intPtr2;
        // The listener is built from the form just stored at offset 4, so this step must follow
        // that assignment.
        var mainFormListener = new MainFormListener((MCSimulator.Simulator.MainForm)gcHandle4.Target);
        var intPtr3 = new IntPtr(*(int*)((byte*)pThis + 12));
        var gcHandle5 = (GCHandle)intPtr3;
        gcHandle5.Target = mainFormListener;
        var intPtr4 = new IntPtr(*(int*)((byte*)pThis + 8));
        var gcHandle6 = (GCHandle)intPtr4;
        var manageClass = (ManageClass)gcHandle6.Target;
        var intPtr5 = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle7 = (GCHandle)intPtr5;
        ((MCSimulator.Simulator.MainForm)gcHandle7.Target).ReloadEvent += new MCSimulator.Simulator.MainForm.ReloadEventHandler(manageClass.Reload);
    }

    /// <summary>
    /// Closes the form only if it is not yet disposed. The handle at offset 4 is expected to hold a
    /// form, because a null target would fail on IsDisposed.
    /// </summary>
    internal unsafe static void CloseMainForm(CFormManager* pThis)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        var mainForm = (Control)gcHandle2.Target;
        if (!mainForm.IsDisposed)
        {
            var intPtr2 = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle4 = (GCHandle)intPtr2;
            ((Form)gcHandle4.Target).Close();
        }
    }

    /// <summary>
    /// Recreates the form when the previous one was disposed, records num_of_task at offset 36,
    /// pushes the new data into the form and shows it. If any step throws, the form is disposed
    /// before the exception is rethrown. The next call then finds it disposed and builds a fresh
    /// one.
    /// </summary>
    internal static unsafe void ShowMainForm(CFormManager* pThis, IntPtr pParent, MCLogger log, DataTable data, int unitNo, int nTaskNo, int nStartSequenceNo, int cycle, System.Drawing.Rectangle rect, int[] gearCoor, ulong[] mountAxis, int num_of_task, int[] unitMultiplier)
    {
        try
        {
            if (GetMainForm((FormHolder*)((byte*)pThis + 4)).IsDisposed)
            {
                CreateMainForm(pThis, log);
            }
            *(int*)((byte*)pThis + 36) = num_of_task;
            GetMainForm((FormHolder*)((byte*)pThis + 4)).Update(data, unitNo, nTaskNo, nStartSequenceNo, cycle, rect, gearCoor, mountAxis, num_of_task, unitMultiplier);
            // There are three cases. With no parent handle, the form is shown without an owner. An
            // already visible form is also shown without an owner, because Windows Forms rejects
            // Show with an owner on a visible form. Otherwise the form is shown owned by the
            // parent window, wrapped in HwndWrapper.
            if (pParent == IntPtr.Zero)
            {
                GetMainForm((FormHolder*)((byte*)pThis + 4)).Show();
            }
            else if (GetMainForm((FormHolder*)((byte*)pThis + 4)).Visible)
            {
                GetMainForm((FormHolder*)((byte*)pThis + 4)).Show();
            }
            else
            {
                GetMainForm((FormHolder*)((byte*)pThis + 4)).Show(new HwndWrapper(pParent));
            }
            // Activate runs in all three cases to bring the form to the front.
            GetMainForm((FormHolder*)((byte*)pThis + 4)).Activate();
        }
        catch (Exception ex)
        {
            var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle2 = (GCHandle)intPtr;
            var mainForm = (MCSimulator.Simulator.MainForm)gcHandle2.Target;
            if (mainForm != null)
            {
                mainForm.Dispose();
            }
            throw ex;
        }
    }

    /// <summary>
    /// Offset 32 serves as a reload-in-progress flag that GetStartSequenceNo reads, and offset 28
    /// holds the start sequence number. Storing e.StartSequenceNo there before requesting new
    /// command data lets a lookup made during the reload return that number instead of 1.
    /// </summary>
    internal static unsafe void OnReload(CFormManager* pThis, object sender, MCSimulator.Simulator.MainForm.ReloadEventArgs e)
    {
        *(int*)((byte*)pThis + 32) = 1;
        *(int*)((byte*)pThis + 28) = e.StartSequenceNo;
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 8));
        var gcHandle2 = (GCHandle)intPtr;
        ((ManageClass)gcHandle2.Target).RequestNewCommandData();
        // The value at offset 20 is passed to ReloadTask only when it is nonzero.
        if (*(int*)((byte*)pThis + 20) != 0)
        {
            ReloadTask(*(int*)((byte*)pThis + 20), e.TaskNo);
        }
        *(int*)((byte*)pThis + 32) = 0;
    }

    /// <summary>
    /// Forwards the request to the ManageClass held by the handle at offset 8.
    /// </summary>
    internal static unsafe void RequestNewCommandData(CFormManager* pThis)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 8));
        var gcHandle2 = (GCHandle)intPtr;
        ((ManageClass)gcHandle2.Target).RequestNewCommandData();
    }

    /// <summary>
    /// Hands the native notice interface to the ManageClass held at offset 8.
    /// </summary>
    internal static unsafe void SetCallBack(CFormManager* pThis, INCSimulatorNotice* pCallBackInterface)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 8));
        var gcHandle2 = (GCHandle)intPtr;
        ((ManageClass)gcHandle2.Target).SetCallBack(pCallBackInterface);
    }

    /// <summary>
    /// Returns 1 only when the form is undisposed and visible, and 0 otherwise. The result is an
    /// int for native callers.
    /// </summary>
    internal static unsafe int IsMainFormVisible(CFormManager* pThis)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        var mainForm = (Control)gcHandle2.Target;
        if (!mainForm.IsDisposed)
        {
            var intPtr2 = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle4 = (GCHandle)intPtr2;
            if (((Control)gcHandle4.Target).Visible)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns 1 only when the form is visible and its ValidateForm check passes. A hidden or
    /// disposed form gives 0 without any validation.
    /// </summary>
    internal unsafe static int ValidateMainForm(CFormManager* pThis)
    {
        var result = 0;
        if (IsMainFormVisible(pThis) == 1)
        {
            var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle2 = (GCHandle)intPtr;
            var mainForm = (MCSimulator.Simulator.MainForm)gcHandle2.Target;
            if (mainForm.ValidateForm())
            {
                result = 1;
            }
        }
        return result;
    }

    /// <summary>
    /// Does nothing when the form has already been disposed.
    /// </summary>
    internal unsafe static void ForceStopTimer(CFormManager* pThis)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        var mainForm = (Control)gcHandle2.Target;
        if (!mainForm.IsDisposed)
        {
            var intPtr2 = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle4 = (GCHandle)intPtr2;
            ((MCSimulator.Simulator.MainForm)gcHandle4.Target).ForceStopTimer();
        }
    }

    /// <summary>
    /// Offset 24 remembers the last task number and offset 28 the start sequence number. A new task
    /// resets the start to 1, unless a reload is in progress (offset 32 nonzero), in which case the
    /// number set by OnReload is kept. For the same task, the number comes from the UI when it is
    /// positive and is 1 otherwise. Example: last task 2, a call with 3 outside a reload sets
    /// offset 24 to 3 and offset 28 to 1, and returns 1. A second call with 3 and a UI value of 15
    /// returns 15.
    /// </summary>
    internal static unsafe int GetStartSequenceNo(CFormManager* pThis, int nTaskNo)
    {
        if (nTaskNo != *(int*)((byte*)pThis + 24))
        {
            *(int*)((byte*)pThis + 24) = nTaskNo;
            if (*(int*)((byte*)pThis + 32) == 0)
            {
                *(int*)((byte*)pThis + 28) = 1;
            }
            return *(int*)((byte*)pThis + 28);
        }
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        var mainForm = (Control)gcHandle2.Target;
        // A disposed form has no UI to read, so the start falls back to 1.
        if (!mainForm.IsDisposed)
        {
            var intPtr2 = new IntPtr(*(int*)((byte*)pThis + 4));
            var gcHandle4 = (GCHandle)intPtr2;
            var startSequenceNoFromUI = ((MCSimulator.Simulator.MainForm)gcHandle4.Target).GetStartSequenceNoFromUI();
            if (startSequenceNoFromUI > 0)
            {
                *(int*)((byte*)pThis + 28) = startSequenceNoFromUI;
                return startSequenceNoFromUI;
            }
            *(int*)((byte*)pThis + 28) = 1;
            return 1;
        }
        *(int*)((byte*)pThis + 28) = 1;
        return 1;
    }

    /// <summary>
    /// Uses the main form as the owner of the modal box, so the box stays above it. Only an OK
    /// button is offered.
    /// </summary>
    internal static unsafe void ShowMessage(CFormManager* pThis, string title, string message, MessageBoxIcon mbicon)
    {
        var intPtr = new IntPtr(*(int*)((byte*)pThis + 4));
        var gcHandle2 = (GCHandle)intPtr;
        var mainForm = (IWin32Window)gcHandle2.Target;
        MessageBox.Show(mainForm, message, title, MessageBoxButtons.OK, mbicon);
    }

    /// <summary>
    /// Frees the form handle and zeroes the holder, the same way FreeStringHandle does.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeFormHandle(FormHolder* formHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)formHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)formHolderPtr = 0;
    }

    /// <summary>
    /// Does not check IsDisposed; callers such as ShowMainForm test that themselves.
    /// </summary>
    internal unsafe static MCSimulator.Simulator.MainForm GetMainForm(FormHolder* formHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)formHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        return (MCSimulator.Simulator.MainForm)gcHandle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the holder, so the integer no longer refers to a released
    /// handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeArgsHandle(ArgsHolder* argsHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)argsHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)argsHolderPtr = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeParentWindowHandle(ParentWindowHolder* parentWindowHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)parentWindowHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)parentWindowHolderPtr = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeLogHandle(LogHolder* logHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)logHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)logHolderPtr = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeDataHandle(DataHolder* dataHolderPtr)
    {
        var intPtr = new IntPtr(*(int*)dataHolderPtr);
        var gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)dataHolderPtr = 0;
    }

    /// <summary>
    /// Reads the MCLogger from the handle at offset 4 of the log manager and returns the native
    /// logger pointer that it exposes.
    /// </summary>
    internal unsafe static CLogger* GetNativeLogger(CLogManager* manager)
    {
        var intPtr = new IntPtr(*(int*)((byte*)manager + 4));
        var gcHandle = (GCHandle)intPtr;
        return (CLogger*)((MCLogger)gcHandle.Target).GetLogger();
    }

    internal unsafe static MCLogger GetLogger(CLogManager* manager)
    {
        var intPtr = new IntPtr(*(int*)((byte*)manager + 4));
        var gcHandle = (GCHandle)intPtr;
        return (MCLogger)gcHandle.Target;
    }

    internal unsafe static void DestroySimulator(CNewNCFSimulator* pThis)
    {
        DestructSimulator(pThis);
    }

    /// <summary>
    /// Bit 0 of flagParam asks for the memory to be released. The pointer is returned whether or
    /// not it was freed.
    /// </summary>
    internal unsafe static void* DeletingDestructor(CNewNCSimulatorImp* pThis, uint flagParam)
    {
        if ((flagParam & 1u) != 0)
        {
            delete(pThis);
        }
        return pThis;
    }

    /// <summary>
    /// Reads each record through fixed byte offsets: an int sequence number at 0, a double time at
    /// 8, four axis positions at 16 to 40, four axis speeds at 48 to 72 and four int axis values at
    /// 80 to 92. Each record therefore spans at least 96 bytes. The No column holds the zero-based
    /// array index.
    /// </summary>
    internal static unsafe DataTable CreateDataTable(CNewNCSimulatorImp* pThis, SIM_DATA** pOutData, int nCount)
    {
        var dataTable = new DataTable("DataTable1");
        dataTable.Columns.Add("No", Type.GetType("System.Int32"));
        dataTable.Columns.Add("SequenceNo", Type.GetType("System.Int32"));
        dataTable.Columns.Add("Time", Type.GetType("System.Double"));
        dataTable.Columns.Add("Speed", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisPosition0", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisPosition1", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisPosition2", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisPosition3", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisSpeed0", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisSpeed1", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisSpeed2", Type.GetType("System.Double"));
        dataTable.Columns.Add("AxisSpeed3", Type.GetType("System.Double"));
        dataTable.Columns.Add("Overlay1", Type.GetType("System.Double"));
        dataTable.Columns.Add("Overlay2", Type.GetType("System.Double"));
        dataTable.Columns.Add("Axis1", Type.GetType("System.Boolean"));
        dataTable.Columns.Add("Axis2", Type.GetType("System.Boolean"));
        dataTable.Columns.Add("Axis3", Type.GetType("System.Boolean"));
        dataTable.Columns.Add("Axis4", Type.GetType("System.Boolean"));
        var index = 0;
        // A zero or negative count leaves the table with its columns and no rows.
        if (0 < nCount)
        {
            do
            {
                var pSimData = (byte*)pOutData[index];
                var dataRow = dataTable.NewRow();
                dataRow["No"] = index;
                dataRow["SequenceNo"] = *(int*)pSimData;
                dataRow["Time"] = *(double*)(pSimData + 8);
                dataRow["AxisPosition0"] = *(double*)(pSimData + 16);
                dataRow["AxisPosition1"] = *(double*)(pSimData + 24);
                dataRow["AxisPosition2"] = *(double*)(pSimData + 32);
                dataRow["AxisPosition3"] = *(double*)(pSimData + 40);
                dataRow["AxisSpeed0"] = *(double*)(pSimData + 48);
                dataRow["AxisSpeed1"] = *(double*)(pSimData + 56);
                dataRow["AxisSpeed2"] = *(double*)(pSimData + 64);
                dataRow["AxisSpeed3"] = *(double*)(pSimData + 72);
                dataRow["Axis1"] = *(int*)(pSimData + 80);
                dataRow["Axis2"] = *(int*)(pSimData + 84);
                dataRow["Axis3"] = *(int*)(pSimData + 88);
                dataRow["Axis4"] = *(int*)(pSimData + 92);
                dataTable.Rows.Add(dataRow);
                index++;
            }
            while (index < nCount);
        }
        return dataTable;
    }

    /// <summary>
    /// CE_ERROR_ALARM_OFF maps to the information icon, the four listed stop and NG errors map to
    /// the error icon, and any other value shows no icon.
    /// </summary>
    internal unsafe static MessageBoxIcon GetErrorIcon(CNewNCSimulatorImp* pThis, CCommandInterpreter.LastErrorType errorType)
    {
        MessageBoxIcon result;
        switch (errorType)
        {
            case CCommandInterpreter.LastErrorType.CE_ERROR_ALARM_OFF:
                result = MessageBoxIcon.Asterisk;
                break;
            case CCommandInterpreter.LastErrorType.CE_ERROR_INPUTSTP:
            case CCommandInterpreter.LastErrorType.CE_ERROR_PARAMNG:
            case CCommandInterpreter.LastErrorType.CE_ERROR_COMMANDNG:
            case CCommandInterpreter.LastErrorType.CE_ERROR_INPUTSTP2:
                result = MessageBoxIcon.Hand;
                break;
            default:
                result = MessageBoxIcon.None;
                break;
        }
        return result;
    }

    /// <summary>
    /// In Windows Forms, Exclamation and Warning share one value, so both INPUTSTP warnings show
    /// the same icon.
    /// </summary>
    internal unsafe static MessageBoxIcon GetWarningIcon(CNewNCSimulatorImp* pThis, CCommandInterpreter.LastWarningType warningType)
    {
        MessageBoxIcon result;
        switch (warningType)
        {
            case CCommandInterpreter.LastWarningType.CW_WARNING_NOT:
                result = MessageBoxIcon.Asterisk;
                break;
            case CCommandInterpreter.LastWarningType.CW_WARNING_INPUTSTP:
                result = MessageBoxIcon.Exclamation;
                break;
            case CCommandInterpreter.LastWarningType.CW_WARNING_INPUTSTP2:
                result = MessageBoxIcon.Warning;
                break;
            default:
                result = MessageBoxIcon.None;
                break;
        }
        return result;
    }

    /// <summary>
    /// Walks four axes. speedOffset steps through 48, 56, 64 and 72, and the matching position sits
    /// 32 bytes earlier, at 16 to 40. The axis parameter blocks are 240 bytes apart, starting 64
    /// bytes into axis. When an axis's ushort multiplier is positive, its position and speed in
    /// every record are divided by 10 raised to that multiplier. For example, a multiplier of 3
    /// turns 12500 into 12.5. Records are changed in place.
    /// </summary>
    internal unsafe static void ApplyUnitMultiplier(CNewNCSimulatorImp* pThis, SIM_DATA** pOutData, int nCount, _C_IS_PAR_AXIS_* axis)
    {
        var speedOffset = 48;
        var axisParam = (_C_IS_PAR_AXIS_*)((byte*)axis + 64);
        // The outer loop always covers all four axes. The inner guard skips the records when
        // nCount is zero or negative.
        do
        {
            var unitMultiplier = *(ushort*)axisParam;
            if (unitMultiplier > 0)
            {
                var divisor = Math.Pow(10.0, unitMultiplier);
                var index = 0;
                if (0 < nCount)
                {
                    do
                    {
                        var simData = (byte*)pOutData[index];
                        *(double*)(simData + (speedOffset - 32)) /= divisor;
                        *(double*)(simData + speedOffset) /= divisor;
                        index++;
                    } while (index < nCount);
                }
            }
            speedOffset += 8;
            axisParam = (_C_IS_PAR_AXIS_*)((byte*)axisParam + 240);
        } while (speedOffset < 80);
    }
}
