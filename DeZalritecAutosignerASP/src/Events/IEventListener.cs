using De.Zalritec.Autosigner.ASP.Core;
// An event is the entry the connector reads from an instance's event log.
using Event = de.zalritec.As.management.connector.entities.LogEntry;

namespace De.Zalritec.Autosigner.ASP.Events
{
    /// <summary>
    /// Receives service events for logging; Initialize is given the core before events arrive.
    /// </summary>
    public interface IEventListener
    {
        void Initialize(AutosignerCore core);

        void LogEvent(Event evt);
    }
}
