// 替身：代替更新应用程序块的启动程序 AppStart.exe。
// 运行它旁边版本号最新的文件夹里的程序（工作目录就是那个文件夹）。
using System;
using System.Diagnostics;
using System.IO;

namespace Microsoft.ApplicationBlocks.ApplicationUpdater
{
	public class AppStart
	{
		public static int Main()
		{
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			Version zuiXin = null;
			string wenJianJia = null;
			foreach (string muLu in Directory.GetDirectories(baseDir))
			{
				Version banBen;
				if (Version.TryParse(Path.GetFileName(muLu), out banBen) && (zuiXin == null || banBen > zuiXin) && Directory.GetFiles(muLu, "*.exe").Length > 0)
				{
					zuiXin = banBen;
					wenJianJia = muLu;
				}
			}
			if (wenJianJia == null)
			{
				Console.Error.WriteLine("AppStart: " + baseDir + " 里没有版本文件夹");
				return 1;
			}
			// Runs the first exe listed; the real AppStart reads folder and exe names from its
			// config file.
			ProcessStartInfo xinXi = new ProcessStartInfo(Directory.GetFiles(wenJianJia, "*.exe")[0]);
			xinXi.WorkingDirectory = wenJianJia;
			xinXi.UseShellExecute = false;
			Process.Start(xinXi);
			return 0;
		}
	}
}
