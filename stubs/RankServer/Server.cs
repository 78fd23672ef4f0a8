// Stands in for the ranking server: HTTP on 127.0.0.1 only; answers the game's CGIs and keeps
// the scores it is sent in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace RankServer
{
	public class Server
	{
		// Days each ranking period of regist_score.php looks back: today, a week, a month, all time (0).
		private static readonly int[] PERIOD_DAYS = { 1, 7, 30, 0 };

		private readonly HttpListener listener_ = new HttpListener();
		private readonly int version_;
		private readonly string pages_;
		private readonly List<(string uid, int mode, long score, DateTime time)> scores_ = new List<(string, int, long, DateTime)>();

		/// <summary>Arguments: port [version, default the game's VER_NUMBER] [pages file].</summary>
		public static void Main(string[] args)
		{
			int version = args.Length > 1 ? int.Parse(args[1]) : main.SoftConstants.VER_NUMBER;
			Server s = new Server(int.Parse(args[0]), version, args.Length > 2 ? File.ReadAllText(args[2]) : null);
			Console.WriteLine("rank server: http://127.0.0.1:" + args[0] + "/cgi/  version " + version);
			s.Serve();
		}

		/// <summary>
		/// pages: the page-set id on its first line, then per entry a line "link,page,page…" (the lines of
		/// a page split by '|') and a line with the Base64 of its image; null sends no pages.
		/// </summary>
		public Server(int port, int version, string pages)
		{
			version_ = version;
			pages_ = pages?.Replace("\r", "").Trim('\n');
			listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener_.Start();
		}

		/// <summary>Answers requests one by one until Stop.</summary>
		public void Serve()
		{
			while (true)
			{
				HttpListenerContext c;
				try
				{
					c = listener_.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string body;
				try
				{
					body = Answer(c.Request);
				}
				catch (Exception)
				{
					body = null;
				}
				Console.WriteLine(c.Request.Url.PathAndQuery + (body == null ? " -> 400" : ""));
				byte[] b = Encoding.UTF8.GetBytes(body ?? "bad request");
				c.Response.StatusCode = body == null ? 400 : 200;
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.OutputStream.Write(b, 0, b.Length);
				c.Response.Close();
			}
		}

		public void Stop()
		{
			listener_.Close();
		}

		private string Answer(HttpListenerRequest r)
		{
			string uid = r.QueryString["uid"];
			switch (r.Url.Segments[r.Url.Segments.Length - 1])
			{
				case "regist.php":
					return "OK\n" + version_ + (string.IsNullOrEmpty(pages_) ? "" : "\n" + pages_);
				case "get_score.php":
					return "OK\n" + string.Join(",", r.QueryString["m"].Split(',').Select(m => Best(uid, int.Parse(m), 0)));
				case "regist_score.php":
					int mode = int.Parse(r.QueryString["m"]);
					lock (scores_)
					{
						scores_.Add((uid, mode, long.Parse(r.QueryString["s"]), DateTime.Now));
					}
					return string.Join(",", PERIOD_DAYS.Select(d => Rank(uid, mode, d))) + "\n" + Best(uid, mode, 0);
			}
			return null;
		}

		/// <summary>The uid's best score in the mode over the last days (0: all time); 0 when none.</summary>
		private long Best(string uid, int mode, int days)
		{
			return Bests(mode, days).TryGetValue(uid, out long s) ? s : 0;
		}

		/// <summary>"rank|players" of the uid in the mode over the last days.</summary>
		private string Rank(string uid, int mode, int days)
		{
			Dictionary<string, long> best = Bests(mode, days);
			long mine = best.TryGetValue(uid, out long s) ? s : 0;
			return (1 + best.Values.Count(v => v > mine)) + "|" + best.Count;
		}

		private Dictionary<string, long> Bests(int mode, int days)
		{
			DateTime from = days == 0 ? DateTime.MinValue : DateTime.Today.AddDays(1 - days);
			lock (scores_)
			{
				return scores_.Where(e => e.mode == mode && e.time >= from).GroupBy(e => e.uid)
					.ToDictionary(g => g.Key, g => g.Max(e => e.score));
			}
		}
	}
}
