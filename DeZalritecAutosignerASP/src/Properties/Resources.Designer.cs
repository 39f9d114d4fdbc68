namespace De.Zalritec.Autosigner.ASP.Properties
{
	/// <summary>
	/// Strongly typed access to the images in Resources.resx.
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new System.Resources.ResourceManager("De.Zalritec.Autosigner.ASP.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static System.Drawing.Bitmap AsHead
		{
			get { return (System.Drawing.Bitmap) ResourceManager.GetObject("AsHead"); }
		}

		internal static System.Drawing.Bitmap AsHead_text_gif
		{
			get { return (System.Drawing.Bitmap) ResourceManager.GetObject("AsHead_text_gif"); }
		}
	}
}
