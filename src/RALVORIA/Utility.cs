/*
 * Static helpers: a connectivity check by DNS lookup, a download-timing speed figure, the
 * executing assembly's title, a SHA-256 hex digest, late-bound invocation of a method from an
 * assembly loaded by path, and rendering a COM object into a bitmap through IViewObject. The two
 * GetImage overloads share the private IViewObject and RECT declarations, which mirror the native
 * COM interface and rectangle so the runtime can marshal the Draw call.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Net;
using System.Drawing;


namespace RALVORIA
{
    public class Utility
    {
        #region interfaces & structures

        /// <summary>
        /// The Guid attribute is the COM interface identity the runtime uses when obj is cast to
        /// this interface in GetImage.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("0000010D-0000-0000-C000-000000000046")]
        private interface IViewObject
        {
            void Draw([MarshalAs(UnmanagedType.U4)] uint dwAspect,
                      int lindex, IntPtr pvAspect, [In] IntPtr ptd,
                      IntPtr hdcTargetDev, IntPtr hdcDraw,
                      [MarshalAs(UnmanagedType.Struct)] ref RECT lprcBounds,
                      [In] IntPtr lprcWBounds, IntPtr pfnContinue,
                      [MarshalAs(UnmanagedType.U4)] uint dwContinue);
        }

        /// <summary>
        /// Sequential layout keeps the four ints in native RECT order so the struct can be passed
        /// by reference to Draw.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }


        #endregion

        /// <summary>
        /// Any exception from resolving the host name, such as a DNS failure, yields false.
        /// </summary>
        public static bool IsInternetAvailable()
        {
            try
            {
                System.Net.Dns.GetHostEntry("www.google.com");
                return true;
            }
            catch
            {
                return false;   
            }
        }

        /// <summary>
        /// Returns 0 when offline; otherwise downloads the same file five times to speedTest.junk
        /// in the current directory, overwriting it each round.
        /// </summary>
        public static double InternetSpeed()
        {
            if (IsInternetAvailable() == false)
                return 0;

            Stopwatch stopwatch = new Stopwatch();
            string fileName = "speedTest.junk";
            double[] DownloadSpeed=new double[5];

            for (int i = 0; i < DownloadSpeed.Length; i++)
            {
                double fileSize=261;
            
                using (var myWebClient = new WebClient())
                {
                    stopwatch.Restart();
                    myWebClient.DownloadFile(new Uri("http://ajax.googleapis.com/ajax/libs/jquery/1.8.3/jquery.js"), fileName);

                    stopwatch.Stop();
                }
                // Each round's value is the fixed 261 divided by elapsed seconds, rounded; a 0.5
                // second download gives 522, and the method returns the mean of the five values.
                DownloadSpeed[i] = Math.Round(fileSize / stopwatch.Elapsed.TotalSeconds);                
            }

            return DownloadSpeed.Average();
        }

        public static string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];

                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }

                // Falls back to the assembly's file name without extension when there is no title
                // attribute or its title is empty.
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public static string GetHashSha256(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            SHA256Managed sha256 = new SHA256Managed();
            byte[] hash = sha256.ComputeHash(bytes);
            string hashString = string.Empty;
            foreach (byte x in hash)
            {
                // Each byte becomes two lowercase hex digits, so the 32-byte hash gives a
                // 64-character string.
                hashString += String.Format("{0:x2}", x);
            }
            return hashString;
        }

        /// <summary>
        /// dynamicallt load an assembly and call methods, if an instance exists, use that instance
        /// </summary>
        public static object DynamicInvoker(string assemblyPath, string fullClassName, string methodName, object instance)
        {
            try
            {
                // Loads from the path, finds the public method by name, creates an instance with
                // the parameterless constructor only when none is passed, and calls the method
                // with no arguments; its return value is dropped and the instance is returned so
                // the caller can reuse it. Any failure, including a missing type or method, is
                // rethrown wrapped with the class, method and path.
                Assembly asm = Assembly.LoadFrom(assemblyPath);
                Type type = asm.GetType(fullClassName);

                MethodInfo method = type.GetMethod(methodName);

                if (instance == null) instance = Activator.CreateInstance(type);
                method.Invoke(instance, null);
            }
            catch (Exception ex) { throw new Exception(String.Format("Can't invoke {0}.{1} from {2}", fullClassName, methodName, assemblyPath), ex); }

            return instance;
        }


        public static Bitmap GetImage(Object obj, Rectangle source, System.Drawing.Color backgroundColor)
        {
            // The bitmap takes the source size while the RECT keeps the source's own coordinates,
            // so the object is drawn at those coordinates within the bitmap.
            Bitmap bmp = new Bitmap(source.Width, source.Height);
            using (Graphics grfx = Graphics.FromImage(bmp))
            {
                IntPtr hDC = IntPtr.Zero;
                RECT rect = new RECT();
                rect.Top = source.Top;
                rect.Left = source.Left;
                rect.Bottom = source.Bottom;
                rect.Right = source.Right;

                grfx.Clear(backgroundColor);

                try
                {
                    // GetHdc must be paired with ReleaseHdc, which the finally block does even
                    // when Draw throws.
                    hDC = grfx.GetHdc();
                    IViewObject view = obj as IViewObject;
                    view.Draw((uint)System.Runtime.InteropServices.ComTypes.DVASPECT.DVASPECT_CONTENT, -1, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, hDC, ref rect, IntPtr.Zero, IntPtr.Zero, 0);
                }
                finally
                {
                    if (hDC != IntPtr.Zero)
                    {
                        grfx.ReleaseHdc(hDC);
                    }
                }
            }

            return bmp;
        }

        public static void GetImage(Object obj, Image destination, System.Drawing.Color backgroundColor)
        {
            using (Graphics grfx = Graphics.FromImage(destination))
            {
                IntPtr hDC = IntPtr.Zero;
                RECT rect = new RECT();

                // The rectangle starts at 0,0 and spans the destination image, so the object is
                // drawn over the whole image.
                rect.Right = destination.Width;
                rect.Bottom = destination.Height;

                grfx.Clear(backgroundColor);

                try
                {
                    hDC = grfx.GetHdc();
                    IViewObject view = obj as IViewObject;
                    view.Draw((uint)System.Runtime.InteropServices.ComTypes.DVASPECT.DVASPECT_CONTENT, -1, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, hDC, ref rect, IntPtr.Zero, IntPtr.Zero, 0);
                }
                finally
                {
                    if (hDC != IntPtr.Zero)
                    {
                        grfx.ReleaseHdc(hDC);
                    }
                }
            }
        }
    }
}
