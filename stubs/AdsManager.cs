// Stand-in for the ad service (not rebuilt): it shows no ad and only keeps whether the banner and
// the icon ad are meant to be shown.
public class AdsManager {
	public static AdsManager instance = new AdsManager();

	public bool bBannerShown = true;
	public bool bIconShown = true;

	public void ctrlShowBanner(int iNo, bool bShow){
		bBannerShown = bShow;
	}

	public void ctrlShowIcon(int iNo, bool bShow){
		bIconShown = bShow;
	}
}
