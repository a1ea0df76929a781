/*
 * Shows a splash form while a worker thread reads each configured device's DeviceList and waits
 * out five seconds. It then closes the splash and runs the main frame.
 */
using JalvaVio;
using JalvaVio.Device;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;


namespace JalvaVio
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LogoForm form = new LogoForm();
            form.Show();

            Thread thread = new Thread(() => 
            {
                Thread.Sleep(100);
                Stopwatch stopwatch = new Stopwatch();
                // The stopwatch starts before the device loop, so the wait counts from there. If
                // the lists take 1.2 s, the thread idles about 3.8 s more.
                stopwatch.Start();
                foreach(var item in DeviceConfig.Devices)
                {
                    var deviceList = item.Value.DeviceList;
                }
                while (true)
                {
                    if (stopwatch.ElapsedMilliseconds >= 5000)
                        break;
                    Thread.Sleep(1);
                }
            });

            thread.Start();
            // Main has not reached Application.Run yet, so the splash is refreshed and messages
            // are pumped every 100 ms.
            while(!thread.Join(100))
            {
                form.Refresh();
                // Under Mono the window is shown and painted only once its pending messages are handled.
                Application.DoEvents();
            }
            form.Close();


            Application.Run(MainFrameForm.GetInstance());
        }
    }
}
