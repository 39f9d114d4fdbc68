namespace De.Zalritec.Autosigner.ASP.Core
{
    /// <summary>
    /// Signing engine controlled by the service; each control call returns whether it succeeded.
    /// </summary>
    public interface ISignatureEngine
    {
        bool Initialize(AutosignerCore core);

        bool Start();

        bool Stop();

        bool Pause();

        bool Resume();

        EngineStatus Status { get; }

        string Name { get; }

        int Total { get; }

        int Failed { get; }
    }
}
