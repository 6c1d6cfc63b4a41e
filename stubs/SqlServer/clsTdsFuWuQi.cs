// 替身：代替 SQL Server。只说 Mono 的 SqlClient 用到的那部分 TDS（PRELOGIN 回答不加密、LOGIN7、SQL 批、
// 事务管理请求 begin/commit/rollback、ERROR 记号），把每条语句交给 SQLite（NuGet 的 Microsoft.Data.Sqlite）。
// 每个客户端连接一个 SQLite 连接，一个数据库文件；数据库文件是新的时候先运行建库脚本。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace Pritatia.FPMS.Stubs.SqlServer
{
	public class clsTdsFuWuQi
	{
		private const byte BAO_PRELOGIN = 0x12;
		private const byte BAO_LOGIN7 = 0x10;
		private const byte BAO_SQLPI = 0x01;
		private const byte BAO_SHIWU = 0x0E;
		private const byte BAO_ZHONGDUAN = 0x06;
		private const byte BAO_JIEGUO = 0x04;
		private const int BAO_DAXIAO = 4096;
		private static readonly byte[] PAIXU = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private static long shiwuHao = 0;

		private readonly string lianJieZFC;

		public clsTdsFuWuQi(string ShuJuKuWenJian)
		{
			lianJieZFC = new SqliteConnectionStringBuilder { DataSource = ShuJuKuWenJian, DefaultTimeout = 30 }.ToString();
		}

		public static void Main(string[] args)
		{
			int duanKou = int.Parse(args[0]);
			string wenJian = args[1];
			bool xinKu = !File.Exists(wenJian);
			clsTdsFuWuQi fuWuQi = new clsTdsFuWuQi(wenJian);
			using (SqliteConnection lianJie = fuWuQi.DaKai())
			{
				new SqliteCommand("PRAGMA journal_mode=WAL", lianJie).ExecuteNonQuery();
				if (xinKu && args.Length > 2)
				{
					foreach (string yuJu in clsTSql.ZhuanHuanPi(File.ReadAllText(args[2])))
					{
						new SqliteCommand(yuJu, lianJie).ExecuteNonQuery();
					}
				}
			}
			TcpListener jianTing = new TcpListener(IPAddress.Loopback, duanKou);
			jianTing.Start();
			Console.WriteLine("SQL Server 替身在 127.0.0.1," + duanKou + "，数据库 " + wenJian);
			while (true)
			{
				TcpClient keHu = jianTing.AcceptTcpClient();
				Thread xianCheng = new Thread(() => fuWuQi.FuWu(keHu));
				xianCheng.IsBackground = true;
				xianCheng.Start();
			}
		}

		private SqliteConnection DaKai()
		{
			SqliteConnection lianJie = new SqliteConnection(lianJieZFC);
			lianJie.Open();
			return lianJie;
		}

		private void FuWu(TcpClient keHu)
		{
			using (keHu)
			using (NetworkStream liu = keHu.GetStream())
			using (SqliteConnection lianJie = DaKai())
			{
				bool zaiShiWu = false;
				try
				{
					while (true)
					{
						byte leiXing, zhuangTai;
						byte[] xiaoXi = DuXiaoXi(liu, out leiXing, out zhuangTai);
						if (xiaoXi == null)
						{
							return;
						}
						// When a packet carries the reset-connection flag, only an open
						// transaction is rolled back. SQL Server resets the whole session state.
						if ((zhuangTai & 0x08) != 0 && zaiShiWu)
						{
							ZhiXing(lianJie, "ROLLBACK");
							zaiShiWu = false;
						}
						MemoryStream huiDa = new MemoryStream();
						switch (leiXing)
						{
							case BAO_PRELOGIN:
								XiePreLogin(huiDa);
								break;
							case BAO_LOGIN7:
								XieDengLu(huiDa);
								break;
							case BAO_SQLPI:
								string sql = Encoding.Unicode.GetString(xiaoXi, TouBuChangDu(xiaoXi), xiaoXi.Length - TouBuChangDu(xiaoXi));
								ZhiXingPi(lianJie, sql, huiDa);
								break;
							case BAO_SHIWU:
								zaiShiWu = ChuLiShiWu(lianJie, xiaoXi, huiDa, zaiShiWu);
								break;
							case BAO_ZHONGDUAN:
								// An attention is only acknowledged here. Each batch has already
								// run to its end before the next message is read, so nothing is
								// cancelled.
								XieWanCheng(huiDa, 0x20, 0, 0);
								break;
							default:
								XieCuoWu(huiDa, "不支持的 TDS 包类型 " + leiXing);
								XieWanCheng(huiDa, 0x02, 0, 0);
								break;
						}
						FaSong(liu, huiDa.ToArray());
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private static byte[] DuXiaoXi(Stream liu, out byte LeiXing, out byte ZhuangTai)
		{
			MemoryStream xiaoXi = new MemoryStream();
			LeiXing = 0;
			ZhuangTai = 0;
			byte[] tou = new byte[8];
			do
			{
				if (!DuMan(liu, tou, 8))
				{
					return null;
				}
				LeiXing = tou[0];
				ZhuangTai |= tou[1];
				int changDu = (tou[2] << 8 | tou[3]) - 8;
				byte[] shuJu = new byte[changDu];
				if (!DuMan(liu, shuJu, changDu))
				{
					return null;
				}
				xiaoXi.Write(shuJu, 0, changDu);
			}
			while ((tou[1] & 0x01) == 0);
			return xiaoXi.ToArray();
		}

		private static bool DuMan(Stream liu, byte[] HuanCun, int ChangDu)
		{
			int yiDu = 0;
			while (yiDu < ChangDu)
			{
				int n = liu.Read(HuanCun, yiDu, ChangDu - yiDu);
				if (n <= 0)
				{
					return false;
				}
				yiDu += n;
			}
			return true;
		}

		private static void FaSong(Stream liu, byte[] ShuJu)
		{
			int weiZhi = 0;
			byte bianHao = 1;
			do
			{
				int changDu = Math.Min(BAO_DAXIAO - 8, ShuJu.Length - weiZhi);
				bool zuiHou = weiZhi + changDu >= ShuJu.Length;
				byte[] bao = new byte[changDu + 8];
				bao[0] = BAO_JIEGUO;
				bao[1] = (byte)(zuiHou ? 0x01 : 0x00);
				bao[2] = (byte)(bao.Length >> 8);
				bao[3] = (byte)bao.Length;
				bao[6] = bianHao++;
				Array.Copy(ShuJu, weiZhi, bao, 8, changDu);
				liu.Write(bao, 0, bao.Length);
				weiZhi += changDu;
			}
			while (weiZhi < ShuJu.Length);
			liu.Flush();
		}

		// ALL_HEADERS：前四个字节是全部头的长度
		private static int TouBuChangDu(byte[] XiaoXi)
		{
			return XiaoXi.Length >= 4 ? BitConverter.ToInt32(XiaoXi, 0) : 0;
		}

		private static void XiePreLogin(MemoryStream HuiDa)
		{
			// 选项：VERSION、ENCRYPTION（NOT_SUP）、INSTOPT、THREADID、MARS
			byte[][] shuJu = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
			int pianYi = shuJu.Length * 5 + 1;
			for (int i = 0; i < shuJu.Length; i++)
			{
				HuiDa.WriteByte((byte)(i == 4 ? 4 : i));
				HuiDa.WriteByte((byte)(pianYi >> 8));
				HuiDa.WriteByte((byte)pianYi);
				HuiDa.WriteByte(0);
				HuiDa.WriteByte((byte)shuJu[i].Length);
				pianYi += shuJu[i].Length;
			}
			HuiDa.WriteByte(0xFF);
			foreach (byte[] s in shuJu)
			{
				HuiDa.Write(s, 0, s.Length);
			}
		}

		/// <summary>
		/// The login is not checked: any user name, password and database in LOGIN7 gets the same
		/// acknowledgement. The packet size is always reported as 4096, whatever the client asked
		/// for.
		/// </summary>
		private static void XieDengLu(MemoryStream HuiDa)
		{
			XieHuanJing(HuiDa, 1, BVarChar("FPMS"), BVarChar("master"));
			XieHuanJing(HuiDa, 7, BVarByte(PAIXU), new byte[] { 0 });
			XieHuanJing(HuiDa, 4, BVarChar(BAO_DAXIAO.ToString()), BVarChar(BAO_DAXIAO.ToString()));
			MemoryStream ack = new MemoryStream();
			ack.WriteByte(1);
			ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
			byte[] ming = BVarChar("Microsoft SQL Server");
			ack.Write(ming, 0, ming.Length);
			ack.Write(new byte[] { 16, 0, 0, 0 }, 0, 4);
			XieJiHao(HuiDa, 0xAD, ack.ToArray());
			XieWanCheng(HuiDa, 0, 0, 0);
		}

		private bool ChuLiShiWu(SqliteConnection LianJie, byte[] XiaoXi, MemoryStream HuiDa, bool ZaiShiWu)
		{
			// Only the begin, commit and rollback requests are handled. The isolation level sent
			// with begin is ignored, and BEGIN IMMEDIATE is used whatever level the client set.
			int qingQiu = BitConverter.ToUInt16(XiaoXi, TouBuChangDu(XiaoXi));
			byte[] miaoShu = BitConverter.GetBytes(Interlocked.Increment(ref shiwuHao));
			try
			{
				switch (qingQiu)
				{
					case 5:
						ZhiXing(LianJie, "BEGIN IMMEDIATE");
						XieHuanJing(HuiDa, 8, BVarByte(miaoShu), new byte[] { 0 });
						ZaiShiWu = true;
						break;
					case 7:
						ZhiXing(LianJie, "COMMIT");
						XieHuanJing(HuiDa, 9, new byte[] { 0 }, BVarByte(miaoShu));
						ZaiShiWu = false;
						break;
					case 8:
						ZaiShiWu = false;
						ZhiXing(LianJie, "ROLLBACK");
						XieHuanJing(HuiDa, 10, new byte[] { 0 }, BVarByte(miaoShu));
						break;
					default:
						throw new NotSupportedException("不支持的事务请求 " + qingQiu);
				}
				XieWanCheng(HuiDa, 0, 0, 0);
			}
			catch (Exception e)
			{
				XieCuoWu(HuiDa, e.Message);
				XieWanCheng(HuiDa, 0x02, 0, 0);
			}
			return ZaiShiWu;
		}

		private static void ZhiXing(SqliteConnection LianJie, string Sql)
		{
			using (SqliteCommand mingLing = new SqliteCommand(Sql, LianJie))
			{
				mingLing.ExecuteNonQuery();
			}
		}

		private void ZhiXingPi(SqliteConnection LianJie, string Sql, MemoryStream HuiDa)
		{
			List<string> yuJuZu = clsTSql.ZhuanHuanPi(Sql);
			if (yuJuZu.Count == 0)
			{
				XieWanCheng(HuiDa, 0, 0, 0);
				return;
			}
			for (int i = 0; i < yuJuZu.Count; i++)
			{
				ushort gengDuo = (ushort)(i < yuJuZu.Count - 1 ? 0x01 : 0x00);
				try
				{
					using (SqliteCommand mingLing = new SqliteCommand(yuJuZu[i], LianJie))
					using (SqliteDataReader duQu = mingLing.ExecuteReader())
					{
						if (duQu.FieldCount > 0)
						{
							long hangShu = XieJieGuoJi(duQu, HuiDa);
							XieWanCheng(HuiDa, (ushort)(gengDuo | 0x10), 0xC1, hangShu);
						}
						else if (clsTSql.ShiGengXin(yuJuZu[i]))
						{
							XieWanCheng(HuiDa, (ushort)(gengDuo | 0x10), 0xC3, duQu.RecordsAffected);
						}
						else
						{
							XieWanCheng(HuiDa, gengDuo, 0xC3, 0);
						}
					}
				}
				catch (Exception e)
				{
					XieCuoWu(HuiDa, e.Message);
					XieWanCheng(HuiDa, 0x02, 0xC3, 0);
					// The batch stops at the first failing statement. After many statement-level
					// errors, such as a constraint violation, SQL Server goes on with the next
					// statement instead.
					return;
				}
			}
		}

		// 列类型：声明的类型含 INT 为整数，含 REAL/FLOA/DOUB 为浮点，其余为 nvarchar；值与列类型不符时整列为 nvarchar
		private long XieJieGuoJi(SqliteDataReader DuQu, MemoryStream HuiDa)
		{
			int lieShu = DuQu.FieldCount;
			List<object[]> hangZu = new List<object[]>();
			while (DuQu.Read())
			{
				object[] hang = new object[lieShu];
				DuQu.GetValues(hang);
				hangZu.Add(hang);
			}
			// Column types come from SQLite's declared type and the values, so SQL Server date,
			// decimal and similar columns reach the client as nvarchar text.
			char[] lieLeiXing = new char[lieShu];
			for (int j = 0; j < lieShu; j++)
			{
				string shengMing = (DuQu.GetDataTypeName(j) ?? "").ToUpperInvariant();
				char leiXing = shengMing.Contains("INT") ? 'I' : (shengMing.Contains("REAL") || shengMing.Contains("FLOA") || shengMing.Contains("DOUB")) ? 'F' : 'S';
				foreach (object[] hang in hangZu)
				{
					object zhi = hang[j];
					if (zhi is DBNull)
					{
						continue;
					}
					char zhiLeiXing = zhi is long ? ((long)zhi > int.MaxValue || (long)zhi < int.MinValue ? 'L' : 'I') : zhi is double ? 'F' : 'S';
					if (leiXing == 'I' && zhiLeiXing == 'L')
					{
						leiXing = 'L';
					}
					else if (zhiLeiXing != leiXing && !(leiXing == 'L' && zhiLeiXing == 'I'))
					{
						leiXing = 'S';
					}
				}
				lieLeiXing[j] = leiXing;
			}
			MemoryStream yuanShuJu = new MemoryStream();
			yuanShuJu.WriteByte((byte)lieShu);
			yuanShuJu.WriteByte((byte)(lieShu >> 8));
			for (int j = 0; j < lieShu; j++)
			{
				yuanShuJu.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00 }, 0, 6);
				switch (lieLeiXing[j])
				{
					case 'I': yuanShuJu.Write(new byte[] { 0x26, 4 }, 0, 2); break;
					case 'L': yuanShuJu.Write(new byte[] { 0x26, 8 }, 0, 2); break;
					case 'F': yuanShuJu.Write(new byte[] { 0x6D, 8 }, 0, 2); break;
					default:
						yuanShuJu.Write(new byte[] { 0xE7, 0x40, 0x1F }, 0, 3);
						yuanShuJu.Write(PAIXU, 0, PAIXU.Length);
						break;
				}
				byte[] ming = BVarChar(DuQu.GetName(j));
				yuanShuJu.Write(ming, 0, ming.Length);
			}
			HuiDa.WriteByte(0x81);
			yuanShuJu.WriteTo(HuiDa);
			foreach (object[] hang in hangZu)
			{
				HuiDa.WriteByte(0xD1);
				for (int j = 0; j < lieShu; j++)
				{
					object zhi = hang[j];
					byte[] shuJu;
					switch (lieLeiXing[j])
					{
						case 'I':
						case 'L':
						case 'F':
							if (zhi is DBNull)
							{
								HuiDa.WriteByte(0);
								continue;
							}
							shuJu = lieLeiXing[j] == 'I' ? BitConverter.GetBytes((int)(long)zhi) : lieLeiXing[j] == 'L' ? BitConverter.GetBytes((long)zhi) : BitConverter.GetBytes((double)zhi);
							HuiDa.WriteByte((byte)shuJu.Length);
							break;
						default:
							if (zhi is DBNull)
							{
								HuiDa.Write(new byte[] { 0xFF, 0xFF }, 0, 2);
								continue;
							}
							shuJu = Encoding.Unicode.GetBytes(Convert.ToString(zhi, System.Globalization.CultureInfo.InvariantCulture));
							HuiDa.WriteByte((byte)shuJu.Length);
							HuiDa.WriteByte((byte)(shuJu.Length >> 8));
							break;
					}
					HuiDa.Write(shuJu, 0, shuJu.Length);
				}
			}
			return hangZu.Count;
		}

		private static void XieCuoWu(MemoryStream HuiDa, string XinXi)
		{
			MemoryStream cuoWu = new MemoryStream();
			cuoWu.Write(BitConverter.GetBytes(50000), 0, 4);
			cuoWu.WriteByte(1);
			cuoWu.WriteByte(16);
			byte[] wenBen = Encoding.Unicode.GetBytes(XinXi);
			cuoWu.Write(BitConverter.GetBytes((ushort)XinXi.Length), 0, 2);
			cuoWu.Write(wenBen, 0, wenBen.Length);
			byte[] fuWuQi = BVarChar("FPMS");
			cuoWu.Write(fuWuQi, 0, fuWuQi.Length);
			cuoWu.WriteByte(0);
			cuoWu.Write(BitConverter.GetBytes(1), 0, 4);
			XieJiHao(HuiDa, 0xAA, cuoWu.ToArray());
		}

		private static void XieHuanJing(MemoryStream HuiDa, byte LeiXing, byte[] XinZhi, byte[] JiuZhi)
		{
			byte[] shuJu = new byte[1 + XinZhi.Length + JiuZhi.Length];
			shuJu[0] = LeiXing;
			XinZhi.CopyTo(shuJu, 1);
			JiuZhi.CopyTo(shuJu, 1 + XinZhi.Length);
			XieJiHao(HuiDa, 0xE3, shuJu);
		}

		private static void XieJiHao(MemoryStream HuiDa, byte JiHao, byte[] ShuJu)
		{
			HuiDa.WriteByte(JiHao);
			HuiDa.Write(BitConverter.GetBytes((ushort)ShuJu.Length), 0, 2);
			HuiDa.Write(ShuJu, 0, ShuJu.Length);
		}

		private static void XieWanCheng(MemoryStream HuiDa, ushort ZhuangTai, ushort MingLing, long HangShu)
		{
			HuiDa.WriteByte(0xFD);
			HuiDa.Write(BitConverter.GetBytes(ZhuangTai), 0, 2);
			HuiDa.Write(BitConverter.GetBytes(MingLing), 0, 2);
			HuiDa.Write(BitConverter.GetBytes(HangShu), 0, 8);
		}

		private static byte[] BVarChar(string Zhi)
		{
			byte[] wenBen = Encoding.Unicode.GetBytes(Zhi);
			byte[] shuJu = new byte[wenBen.Length + 1];
			shuJu[0] = (byte)Zhi.Length;
			wenBen.CopyTo(shuJu, 1);
			return shuJu;
		}

		private static byte[] BVarByte(byte[] Zhi)
		{
			byte[] shuJu = new byte[Zhi.Length + 1];
			shuJu[0] = (byte)Zhi.Length;
			Zhi.CopyTo(shuJu, 1);
			return shuJu;
		}
	}
}
