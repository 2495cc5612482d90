// Stand-in for the Unity engine: downloads, textures, sprites, resources, ping and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP GET on one shared HttpClient (http_proxy applies). Finished replies are handed over at
	/// the start of a frame in the order the requests were made; progress is 0 until then, 1 after.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static readonly List<WWW> pending = new List<WWW>();

		readonly string url;
		readonly Task<byte[]> download;
		byte[] body = new byte[0];
		public float progress;

		public WWW(string url)
		{
			this.url = url;
			download = client.GetByteArrayAsync(url);
			pending.Add(this);
		}

		internal static bool InFlight { get { return pending.Exists(www => !www.download.IsCompleted); } }

		internal static void DeliverFinished()
		{
			while (pending.Count > 0 && pending[0].download.IsCompleted) {
				WWW www = pending[0];
				pending.RemoveAt(0);
				if (www.download.IsCompletedSuccessfully) www.body = www.download.Result;
				www.progress = 1;
			}
		}

		public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }

		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(2, 2);
				texture.name = url;
				texture.LoadImage(body);
				return texture;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public enum FilterMode { Point, Bilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	/// <summary>Real pixels; (0,0) is the bottom-left pixel, as in the engine.</summary>
	public class Texture2D : Object
	{
		Color[] pixels;
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Math.Max(0, Math.Min(width - 1, x));
			y = Math.Max(0, Math.Min(height - 1, y));
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}

		/// <summary>Nothing to upload without a graphics device.</summary>
		public void Apply() { }

		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			for (int row = 0; row < height; row++)
				for (int x = 0; x < width; x++) {
					int i = ((height - 1 - row) * width + x) * 4;
					pixels[row * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int row = 0; row < height; row++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[row * width + x];
					int i = ((height - 1 - row) * width + x) * 4;
					data[i] = Byte(c.r); data[i + 1] = Byte(c.g); data[i + 2] = Byte(c.b); data[i + 3] = Byte(c.a);
				}
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		static byte Byte(float f) { return (byte)Math.Round(Math.Max(0, Math.Min(1, f)) * 255); }
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	/// <summary>The game's art is missing: every load gives a blank placeholder named by its path.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			Texture2D texture = new Texture2D(4, 4);
			texture.name = path;
			for (int y = 0; y < 4; y++)
				for (int x = 0; x < 4; x++) texture.SetPixel(x, y, Color.white);
			return texture;
		}
	}

	/// <summary>
	/// Never sends to the address the script names: a real ICMP echo goes to PING_ADDRESS. Unset,
	/// nothing is sent and the ping never completes.
	/// </summary>
	public class Ping
	{
		internal static int inFlight;
		bool done;

		public Ping(string address)
		{
			string target = Environment.GetEnvironmentVariable("PING_ADDRESS");
			if (string.IsNullOrEmpty(target)) return;
			System.Threading.Interlocked.Increment(ref inFlight);
			new System.Net.NetworkInformation.Ping().SendPingAsync(IPAddress.Parse(target), 1000).ContinueWith(reply => {
				done = reply.IsCompletedSuccessfully && reply.Result.Status == System.Net.NetworkInformation.IPStatus.Success;
				System.Threading.Interlocked.Decrement(ref inFlight);
			});
		}

		public bool isDone { get { return done; } }
	}

	/// <summary>There is no sound device: a Play is counted and nothing plays.</summary>
	public class AudioSource : Behaviour
	{
		public int plays;
		public void Play() { plays++; }
	}
}
