/*
 * Holds a native CLogger pointer and a severity enum; Dispose calls End on either path, then stops
 * finalization.
 */
using System;

public partial class MCLogger : IDisposable
{
    /// <summary>
    /// ロガー利用列挙体:ログレベル
    /// </summary>
    public enum MCLogLevel
    {
        /// <summary>
        /// Larger values mean more severe, from Debug 0 up to Critical 4.
        /// </summary>
        Critical   = 4,
        Error      = 3,
        Warning    = 2,
        Info       = 1,
        Debug      = 0
    }

    /// <summary>
    /// GetLogger hands out this raw pointer, so callers share it.
    /// </summary>
    private unsafe CLogger *m_pLogger;


    private void end()
    {
        this.End();
    }

    public unsafe CLogger* GetLogger()
    {
        return m_pLogger;
    }

    /// <summary>
    /// Both branches reach End, either directly or through end.
    /// </summary>
    protected virtual void Dispose(bool is_disposing)
    {
        if(is_disposing)
        {
            /* disposing時処理 */
            this.end();
        }
        else
        {
            this.End();
        }
    }
    public void Dispose()
    {
        this.Dispose(true);
        // Finalization is skipped because End has already run.
        GC.SuppressFinalize(this);
    }
}
