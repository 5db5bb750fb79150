// A stand-in for the engine's textures and the device camera, not the engine: Texture2D keeps its pixels
// and reads and writes real PNG files; the camera lists one front-facing device whose frames are blank.
using System;
using BigGustave;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// row 0 is the bottom row, as in the engine
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					png.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
				}
			return png.Save();
		}

		// takes the image's size; false (texture unchanged) when the data is no PNG
		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			width = png.Width;
			height = png.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}

		static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices => new WebCamDevice[] { new WebCamDevice { name = "Front camera", isFrontFacing = true } };

		public string deviceName = "";
		public bool isPlaying { get; private set; }
		// a phone held upright: its camera's picture comes a quarter turn round
		public int videoRotationAngle => 90;

		public WebCamTexture()
		{
			width = 640;
			height = 480;
		}

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public Color[] GetPixels() => new Color[width * height];
	}
}
