/*
 * Exposes the designer's embedded image resources through one shared ResourceManager, created on
 * first use, and a culture setting that stays null until assigned.
 */
using System.ComponentModel;

namespace DriveManagerCtrl.Source
{
	#region public sealed partial class DriveDesignerImageResources

	public sealed partial class DriveDesignerImageResources
	{

		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Resources.ResourceManager ResourceManager {

			get {
				// Created once and kept in the static field for later calls.
				if ((object.ReferenceEquals(resourceMan, null))) {
					// The base name must match the embedded resource name in this assembly;
					// otherwise the manager is still created but lookups throw
					// MissingManifestResourceException.
					System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DriveManagerCtrl.Resources.DriveDesignerImageResources", typeof(DriveDesignerImageResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
	}
	#endregion // public sealed partial class DriveDesignerImageResources
}
