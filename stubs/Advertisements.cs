// Stand-in for the ad service (Unity Ads): showing an ad only prints that one was shown.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static int shown;
		public static void Show (){
			shown++;
			Engine.print ("ad shown");
		}
	}
}
