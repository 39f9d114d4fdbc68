namespace De.Zalritec.Autosigner.ASP.Core
{
    /// <summary>
    /// The core handed to signature engines and event listeners when they are initialized.
    /// </summary>
    public class AutosignerCore
    {
    }
}
