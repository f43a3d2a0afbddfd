// Stand-ins for UnityEngine.Screen, Cursor and Application.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 whatever the window, unlike Unity's Screen.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public static class Application
	{
		public static bool isEditor => false;

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}
	}
}
