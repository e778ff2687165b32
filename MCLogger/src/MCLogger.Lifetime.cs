/*
 * Allocates the native logger block from unmanaged memory when constructed; End clears the pointer
 * before freeing it, so any later End finds null and does nothing.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// ネイティブロガーブロック(所有はMCLogger)
/// </summary>
public struct CLogger
{
}

public partial class MCLogger
{
    public unsafe MCLogger()
    {
        m_pLogger = (CLogger*)Marshal.AllocHGlobal(sizeof(CLogger));
    }

    /// <summary>
    /// ネイティブロガーブロックを解放する(二度目以降は何もしない)
    /// </summary>
    public unsafe void End()
    {
        CLogger *p = m_pLogger;
        m_pLogger = null;
        if(p != null)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    ~MCLogger()
    {
        this.Dispose(false);
    }
}
