/*
 * Runs ExplorerService as a console host until "exit" is typed, using a named mutex so only one
 * copy runs.
 */
using System;
using BelvoVio.Tools.Manager.Service;

namespace BelvoVio.Tools.Manager.Models
{
    class Program
    {
        static void Main(string[] args)
        {
            bool Initialized;
            // Only the first process creating this name gets Initialized true; others wait a
            // second and quit.
            System.Threading.Mutex Instance = new System.Threading.Mutex(true, "belvovio_manager_service",
                out Initialized);
            if (Initialized)
            {
                Instance.ReleaseMutex();
            }
            else
            {
                Console.WriteLine("已经运行了一个实例了。");
                System.Threading.Thread.Sleep(1000);
                return;
            }

            Console.WriteLine("正在启动服务...");
            ExplorerService.Start();
            if (ExplorerService.IsStarted)
            {
                Console.WriteLine("服务已启动. 输入 exit 退出.");
            }
            else
            {
                Console.WriteLine("服务启动失败！");
                System.Threading.Thread.Sleep(1000);
                return;
            }

            // Null input (closed stdin) counts as exit; ToLower makes "EXIT" work too.
            while ((Console.ReadLine() ?? "exit").ToLower() != "exit")
            {
            }

            Console.Clear();
            Console.WriteLine("正在停止服务...");
            ExplorerService.Stop();
            Console.WriteLine("服务已停止.");
            // Keeps the mutex reachable until shutdown so collection cannot drop the name early.
            GC.KeepAlive(Instance);
        }
    }
}
