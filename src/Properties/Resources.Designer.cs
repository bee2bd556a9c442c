using System.Drawing;
using System.Resources;

namespace BulkEmailsSender.Properties
{
	/// <summary>
	/// Typed access to the images in Resources.resx.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("BulkEmailsSender.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static Bitmap account
		{
			get { return (Bitmap)ResourceManager.GetObject("account"); }
		}

		internal static Bitmap _1335336726_document_a4_remove
		{
			get { return (Bitmap)ResourceManager.GetObject("_1335336726_document_a4_remove"); }
		}

		internal static Bitmap page_save_16
		{
			get { return (Bitmap)ResourceManager.GetObject("page_save_16"); }
		}

		internal static Bitmap LoaderIcon
		{
			get { return (Bitmap)ResourceManager.GetObject("LoaderIcon"); }
		}

		internal static Bitmap bulk_emailer2
		{
			get { return (Bitmap)ResourceManager.GetObject("bulk_emailer2"); }
		}
	}
}
