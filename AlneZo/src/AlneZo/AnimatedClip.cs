using System;
using System.Linq;
using UnityEngine;
namespace AlneZo
{
	public class AnimatedClip : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }
		public int FramePerSecond { get; private set; }
		public float Length { get; private set; }
		public RenderTexture[] Frames { get; private set; }

		private bool isDisposed = false;

		public AnimatedClip(int width, int height, int fps, RenderTexture[] frames)
		{
			Width = width;
			Height = height;
			FramePerSecond = fps;
			Frames = frames;
			// Length in seconds: 60 frames at 30 fps gives 2. A zero fps gives Infinity or NaN
			// rather than an exception.
			Length = (float)frames.Length / (float)fps;
		}

		~AnimatedClip()
		{
		}

		public void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue to prevent finalization code for this object from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs once thanks to isDisposed; frames are freed whatever disposeManaged is.
		/// </summary>
		protected virtual void Dispose(bool disposeManaged)
		{
			if (!isDisposed)
			{

				// Dispose unmanged objects
				if (Frames != null)
				{
					foreach (RenderTexture rt in Frames)
					{

						// Released first so GPU memory is freed now, as Destroy only takes effect
						// at frame end.
						rt.Release();
						UnityEngine.Object.Destroy(rt);
					}
					Frames = null;
				}

				isDisposed = true;
			}
		}
	}
}
