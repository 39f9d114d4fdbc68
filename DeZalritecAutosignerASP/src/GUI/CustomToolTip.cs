using System.Windows.Forms;

namespace De.Zalritec.Autosigner.ASP.GUI
{
	/// <summary>
	/// The tooltip MainForm creates for the instance box.
	/// </summary>
	public class CustomToolTip : ToolTip
	{
	}
}
