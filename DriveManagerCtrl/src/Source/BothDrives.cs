/*
 * Builds a startup-list drive and an online drive from the same descriptor and hands out either
 * one, chosen by a flag or by a named getter.
 */
namespace DriveManagerCtrl.Source
{
	#region public class BothDrives
	public class BothDrives {

		private Drive _onlineDrive;
		private Drive _startupListDrive;

		/// <summary>
		/// Returns null unless both drives could be created, so a non-null result always holds two
		/// drives.
		/// </summary>
		public static BothDrives Create(DriveDescriptor driveDescriptor) {
			var bothDrives = new BothDrives(driveDescriptor);
			if (bothDrives._onlineDrive == null || bothDrives._startupListDrive == null) {
				return null;
			}
			return bothDrives;
		}

		private BothDrives(DriveDescriptor driveDescriptor) {
			_startupListDrive = Drive.CreateDrive(driveDescriptor, DriveType.Startup);
			_onlineDrive = Drive.CreateDrive(driveDescriptor, DriveType.Online);
		}

		public Drive GetActiveDrive(bool online) {
			return (online) ? _onlineDrive : _startupListDrive;
		}

		public Drive GetStartupListDrive() {
			return _startupListDrive;
		}

		public Drive GetOnlineDrive() {
			return _onlineDrive;
		}
	}
	#endregion // public class BothDrives

}
