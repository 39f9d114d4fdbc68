// The engine reports the states the connector reads from an instance.
using EngineStatus = de.zalritec.As.management.connector.AS_STAT;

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
