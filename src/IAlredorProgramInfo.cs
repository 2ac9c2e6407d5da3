/*
 * Contract for edition and license flags, including IsTrailVersion and GetTrailLeftDays, plus
 * logout and the license manager dialog.
 */
namespace Alredor.Common
{
	using System.Windows.Forms;

	public interface IAlredorProgramInfo
	{
		bool IsMeldavelVersion { get;}
		bool IsLicense { get;}
		bool IsTrailVersion { get; }
		AlredorVersion AlredorVersion { get; }

		int GetTrailLeftDays();
		void Logout();
		DialogResult OpenLicenseManager();
	}
}
