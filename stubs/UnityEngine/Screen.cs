// Stand-in for Unity's Screen (size and orientation).
namespace UnityEngine {
	public static class Screen {
		static ScreenOrientation current = ScreenOrientation.LandscapeLeft;

		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;

		/// A portrait orientation makes height >= width, a landscape one width >= height.
		public static ScreenOrientation orientation {
			get { return current; }
			set {
				current = value;
				bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if ((portrait && width > height) || (landscape && height > width)) {
					int w = width;
					width = height;
					height = w;
				}
			}
		}
	}
}
