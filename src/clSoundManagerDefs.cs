/// <summary>
/// Holds the sound save file's name and the capability settings. Music and sound each have an
/// enable flag and a volume, and the two-argument constructor gives both the same values.
/// </summary>
public class clSoundManagerDefs {

	// FILES
	public static string cSOUND_DATA_FILENAME		= "sound" + ".dat";

	// STRUCTURES
	public struct stDataInfo {
		public bool		pCanPlay;
		public float	pVolume;
		public stDataInfo(bool aCanPlay, float aVolume) {
			this.pCanPlay = aCanPlay;
			this.pVolume = aVolume;
		}
	}
	public struct stCapabilities {
		public stDataInfo				pMusic;
		public stDataInfo				pSound;

		public stCapabilities(bool aCanPlay, float aVolume) {
			this.pMusic					= new stDataInfo(aCanPlay, aVolume);
			this.pSound					= new stDataInfo(aCanPlay, aVolume);
		}
	}

}
