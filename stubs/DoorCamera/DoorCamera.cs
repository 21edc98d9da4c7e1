// Stands in for a door camera: it serves a still image (PNG) over HTTP on 127.0.0.1 (port from the
// command line, default 8090) at every path, drawn anew for each request, so that the picture changes
// over time: the time of day and a count of the images served. With "user:password" as the second
// argument it asks for that Basic authentication.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace DoorCameraStandIn
{
    public static class DoorCamera
    {
        private static int served;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string credentials = args.Length > 1 ? "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(args[1])) : null;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Door camera stand-in on http://127.0.0.1:" + port + "/; Ctrl+C ends it.");
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context, credentials));
            }
        }

        private static void Serve(HttpListenerContext context, string credentials)
        {
            var response = context.Response;
            try
            {
                if (credentials != null && context.Request.Headers["Authorization"] != credentials)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"door camera\"");
                    return;
                }
                byte[] png = Picture(Interlocked.Increment(ref served));
                response.ContentType = "image/png";
                response.ContentLength64 = png.Length;
                response.OutputStream.Write(png, 0, png.Length);
            }
            finally
            {
                response.Close();
            }
        }

        // 320x240: a door frame whose light moves with the seconds, the time and the image number.
        private static byte[] Picture(int number)
        {
            var now = DateTime.Now;
            using (var bitmap = new Bitmap(320, 240))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 14))
            {
                g.Clear(Color.FromArgb(40, 40, 48));
                g.FillRectangle(Brushes.SaddleBrown, 110, 40, 100, 180);
                int x = (int)(now.TimeOfDay.TotalMilliseconds / 20 % 300);
                g.FillEllipse(Brushes.Gold, x, 10, 20, 20);
                g.DrawString(now.ToString("HH:mm:ss.f"), font, Brushes.White, 8, 200);
                g.DrawString("#" + number, font, Brushes.White, 240, 200);
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }
    }
}
