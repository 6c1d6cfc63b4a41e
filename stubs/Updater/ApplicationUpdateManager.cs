// 替身：代替 Microsoft.ApplicationBlocks.ApplicationUpdater（更新应用程序块，没有包可以取得）。
// 更新服务器由本机的一个文件夹代替：配置 appUpdater 的 UpdaterConfiguration/application/server/xmlFile 指向那里的清单，
// 清单 <manifest version="…" signature="…"><file name="…" hash="SHA256"/></manifest> 列出同一文件夹里的文件。
// 清单的版本比 appSettings 的 version 新时发出 UpdateAvailable，把文件复制到 client/baseDir/<版本> 并逐个校验。
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;

namespace Microsoft.ApplicationBlocks.ApplicationUpdater
{
	public delegate void UpdaterActionEventHandler(object sender, UpdaterActionEventArgs e);

	public class ServerApplicationInfo
	{
		private string availableVersion;
		private string manifestSignature;

		public ServerApplicationInfo(string AvailableVersion, string ManifestSignature)
		{
			availableVersion = AvailableVersion;
			manifestSignature = ManifestSignature;
		}

		public string AvailableVersion { get { return availableVersion; } }
		public string ManifestSignature { get { return manifestSignature; } }
	}

	public class UpdaterActionEventArgs : EventArgs
	{
		private ServerApplicationInfo serverInformation;

		public UpdaterActionEventArgs(ServerApplicationInfo ServerInformation)
		{
			serverInformation = ServerInformation;
		}

		public ServerApplicationInfo ServerInformation { get { return serverInformation; } }
	}

	public class ApplicationUpdateManager
	{
		private const int JIANCHA_JIANGE = 5000;
		private readonly object suo = new object();
		private bool tingZhi = false;
		private string yiChuLiBanBen = null;

		public event UpdaterActionEventHandler DownloadStarted;
		public event UpdaterActionEventHandler UpdateAvailable;
		public event UpdaterActionEventHandler DownloadCompleted;
		public event UpdaterActionEventHandler FilesValidated;
		public event UpdaterActionEventHandler FilesValidationFailed;

		/// <summary>
		/// 在调用的线程上定时检查清单，直到 StopUpdater；线程被打断时安静地结束
		/// </summary>
		public void StartUpdater()
		{
			XmlDocument peiZhi = new XmlDocument();
			peiZhi.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			string yingYong = "configuration/appUpdater/UpdaterConfiguration/application/";
			string baseDir = peiZhi.SelectSingleNode(yingYong + "client/baseDir").InnerText;
			string qingDanWenJian = peiZhi.SelectSingleNode(yingYong + "server/xmlFile").InnerText;
			try
			{
				while (!tingZhi)
				{
					JianCha(baseDir, qingDanWenJian);
					lock (suo)
					{
						if (!tingZhi)
						{
							Monitor.Wait(suo, JIANCHA_JIANGE);
						}
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
		}

		public void StopUpdater()
		{
			lock (suo)
			{
				tingZhi = true;
				Monitor.PulseAll(suo);
			}
		}

		private void JianCha(string BaseDir, string QingDanWenJian)
		{
			if (!File.Exists(QingDanWenJian))
			{
				return;
			}
			XmlDocument qingDan = new XmlDocument();
			qingDan.Load(QingDanWenJian);
			string banBen = qingDan.DocumentElement.GetAttribute("version");
			if (banBen == yiChuLiBanBen || new Version(banBen) <= new Version(ConfigurationSettings.AppSettings["version"]))
			{
				return;
			}
			yiChuLiBanBen = banBen;
			// The manifest's signature attribute is only handed to the handlers through
			// ManifestSignature, and nothing here verifies it; the updater block validates the
			// manifest before using it.
			UpdaterActionEventArgs canShu = new UpdaterActionEventArgs(new ServerApplicationInfo(banBen, qingDan.DocumentElement.GetAttribute("signature")));

			if (!FaChu(UpdateAvailable, canShu) || !FaChu(DownloadStarted, canShu))
			{
				return;
			}
			string laiYuan = Path.GetDirectoryName(Path.GetFullPath(QingDanWenJian));
			string muDi = Path.Combine(BaseDir, banBen);
			Directory.CreateDirectory(muDi);
			bool heGe = true;
			foreach (XmlElement wenJian in qingDan.DocumentElement.SelectNodes("file"))
			{
				string ming = wenJian.GetAttribute("name");
				try
				{
					File.Copy(Path.Combine(laiYuan, ming), Path.Combine(muDi, ming), true);
				}
				catch (IOException)
				{
					heGe = false;
				}
			}
			if (!FaChu(DownloadCompleted, canShu))
			{
				return;
			}
			foreach (XmlElement wenJian in qingDan.DocumentElement.SelectNodes("file"))
			{
				heGe = heGe && HaXi(Path.Combine(muDi, wenJian.GetAttribute("name"))) == wenJian.GetAttribute("hash").ToLowerInvariant();
			}
			FaChu(heGe ? FilesValidated : FilesValidationFailed, canShu);
		}

		// 发出事件；返回是否还要继续（事件里可能停止了更新）
		private bool FaChu(UpdaterActionEventHandler ShiJian, UpdaterActionEventArgs CanShu)
		{
			if (ShiJian != null)
			{
				ShiJian(this, CanShu);
			}
			return !tingZhi;
		}

		private static string HaXi(string WenJian)
		{
			if (!File.Exists(WenJian))
			{
				return "";
			}
			using (SHA256 suanFa = SHA256.Create())
			using (FileStream liu = File.OpenRead(WenJian))
			{
				return BitConverter.ToString(suanFa.ComputeHash(liu)).Replace("-", "").ToLowerInvariant();
			}
		}
	}
}
