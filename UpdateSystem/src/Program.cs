/*
 * Updater: it waits for the program it replaces to exit, then takes a named mutex and moves files
 * staged under .\Temp_Dir into the working directory and its SchemaProviders and Maps subfolders.
 * After that it starts the program whose path came as the first argument. Main handles the guard
 * and the mutex, and ChangeMainFile does the moving and the restart. GetCurExe supplies the
 * updater's own file name so that file is never overwritten while it runs. All paths are relative,
 * so the working directory must be the install folder.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace UpdateSystem
{
    static class Program
    {
        /// <summary>
        /// Any process opening the same name shares this mutex; null after the wait means another
        /// holder kept it.
        /// </summary>
        public static Mutex mutex = null;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With no program path there is nothing to restart, so it exits before touching any
            // file.
            if (args.Length < 1) return;
            //挪窝给主程序完全退出的时间
            Thread.Sleep(5000);
            mutex = new Mutex(false, "SINGLE_INSTANCE_MUTEX");
            // Waits at most one second; on timeout the handle is closed and nulled, which selects
            // the message branch below.
            if (!mutex.WaitOne(1000, false))
            {
                mutex.Close();
                mutex = null;
            }
            if (mutex == null)
            {
                MessageBox.Show("UpdateSystem，请稍等程序正在升级！");
                Application.Exit();
            }
            else
            {
                string startfile = args[0];
                ChangeMainFile(startfile);
                // Released only after ChangeMainFile has finished moving files and, on success,
                // launched the program.
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }
        /// <summary>
        /// 把Temp_Dir目录的文件覆盖到当前目录
        /// </summary>
        private static void ChangeMainFile(string startfile)
        {
            DirectoryInfo dirfo = null;
            try
            {
                dirfo = new DirectoryInfo(".\\Temp_Dir");
                if (dirfo.Exists)
                {
                    // GetFiles is not recursive, so subfolders are handled by the two blocks
                    // below.
                    FileInfo[] fileinfos = dirfo.GetFiles();
                    foreach (FileInfo fileinfo in fileinfos)
                    {
                        //跳过当前执行文件
                        if (fileinfo.Name.Trim().ToUpper() == GetCurExe().ToUpper()) continue;
                        //跳过vshost
                        if (fileinfo.Name.Contains("vshost.exe")) continue;

                        // The old file is deleted first because MoveTo throws when the destination
                        // already exists.
                        if (File.Exists(dirfo.Parent.FullName + "\\" + fileinfo.Name))
                            File.Delete(dirfo.Parent.FullName + "\\" + fileinfo.Name);
                        fileinfo.MoveTo(dirfo.Parent.FullName + "\\" + fileinfo.Name);
                    }
                }

                //SchemaProviders和Maps文件夹
                dirfo = new DirectoryInfo(".\\Temp_Dir\\SchemaProviders");
                if (dirfo.Exists)
                {
                    // The destination folder is created on first update, so MoveTo has a valid
                    // target.
                    DirectoryInfo dirfo2 = new DirectoryInfo(".\\SchemaProviders");
                    if (!dirfo2.Exists)
                    {
                        dirfo2.Create();
                    }
                    FileInfo[] fileinfos = dirfo.GetFiles();
                    foreach (FileInfo fileinfo in fileinfos)
                    {
                        //跳过当前执行文件
                        if (fileinfo.Name.Trim().ToUpper() == GetCurExe().ToUpper()) continue;
                        //跳过vshost
                        if (fileinfo.Name.Contains("vshost.exe")) continue;

                        if (File.Exists(dirfo2.FullName + "\\" + fileinfo.Name))
                            File.Delete(dirfo2.FullName + "\\" + fileinfo.Name);
                        fileinfo.MoveTo(dirfo2.FullName + "\\" + fileinfo.Name);
                    }
                }

                //Maps
                dirfo = new DirectoryInfo(".\\Temp_Dir\\Maps");
                if (dirfo.Exists)
                {
                    DirectoryInfo dirfo2 = new DirectoryInfo(".\\Maps");
                    if (!dirfo2.Exists)
                    {
                        dirfo2.Create();
                    }
                    FileInfo[] fileinfos = dirfo.GetFiles();
                    foreach (FileInfo fileinfo in fileinfos)
                    {
                        //跳过当前执行文件
                        if (fileinfo.Name.Trim().ToUpper() == GetCurExe().ToUpper()) continue;
                        //跳过vshost
                        if (fileinfo.Name.Contains("vshost.exe")) continue;

                        if (File.Exists(dirfo2.FullName + "\\" + fileinfo.Name))
                            File.Delete(dirfo2.FullName + "\\" + fileinfo.Name);
                        fileinfo.MoveTo(dirfo2.FullName + "\\" + fileinfo.Name);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any failure stops the remaining moves, and files already moved stay in place;
                // the program is not restarted.
                MessageBox.Show("UpdateSystem，升级失败：" + ex.Message);
                return;
            }
            // Reached only when every move succeeded.
            Process.Start(startfile);
        }

        /// <summary>
        /// 获取当前执行文件文件名
        /// </summary>
        /// <returns></returns>
        private static string GetCurExe()
        {
            string strFullName = Assembly.GetExecutingAssembly().CodeBase;
            int sp = strFullName.LastIndexOf("/");
            strFullName = strFullName.Substring(sp + 1);
            return strFullName;
        }
    }
}
