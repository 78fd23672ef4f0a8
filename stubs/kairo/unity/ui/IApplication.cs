// Stands in for the engine's application object: the source URL (env GAME_SOURCE_URL) and Terminate.
using System;

namespace kairo.unity.ui
{
	public class IApplication
	{
		private static readonly IApplication app_ = new IApplication();
		private static readonly string sourceUrl_ = Environment.GetEnvironmentVariable("GAME_SOURCE_URL") ?? "";

		public static IApplication GetCurrentApp() { return app_; }

		public string GetSourceURL() { return sourceUrl_; }

		/// <summary>Ends the host loop after the current frame.</summary>
		public void Terminate() { Canvas.GetInstance().Terminate(); }
	}
}
