using System;
using System.Windows.Forms;
using MCSimulator.Simulator;

/// <summary>
/// Bridge from the managed window to its native owner: the window's reload request goes to the
/// CFormManager, and the request for new command data goes to the host's callback.
/// </summary>
public unsafe class ManageClass
{
    private readonly CFormManager* owner;

    private INCSimulatorNotice* notice;

    public ManageClass(CFormManager* owner)
    {
        this.owner = owner;
    }

    public void Reload(object sender, MainForm.ReloadEventArgs e)
    {
        Module1.OnReload(owner, sender, e);
    }

    public void SetCallBack(INCSimulatorNotice* p)
    {
        notice = p;
    }

    public void RequestNewCommandData()
    {
        if (notice != null && notice->RequestNewCommandData != null)
        {
            ((delegate*<INCSimulatorNotice*, void>)notice->RequestNewCommandData)(notice);
        }
    }
}

/// <summary>
/// Kept alive by the native owner for as long as its main form lives.
/// </summary>
public class MainFormListener
{
    private readonly MainForm form;

    public MainFormListener(MainForm form)
    {
        this.form = form;
    }
}

/// <summary>
/// The native parent window, so that the main form can be shown owned by the host window.
/// </summary>
public class HwndWrapper : IWin32Window
{
    private readonly IntPtr hwnd;

    public HwndWrapper(IntPtr hwnd)
    {
        this.hwnd = hwnd;
    }

    public IntPtr Handle
    {
        get { return hwnd; }
    }
}
