/*
 * Tests for the Xiang-level client, built against the assembly behind the Xiang alias. XiangGuJia
 * prepares the environment once: it seeds database rows, wipes the data folder and writes
 * peizhi.xml and shuju.xml. It then builds the form and pulls its controller out by reflection.
 * Classes marked with the "Xiang" collection share that fixture and the process-wide cache, and
 * they poll with DengDai until the county service, queried through XianFuWuTests.FuWuXuQiu, shows
 * the expected rows. XiangWangLuoDaiLiTests needs no fixture.
 */
extern alias Xiang;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using Pritatia.FPMS.ShuJuKu;
using Pritatia.FPMS.Xiang.Web;
using Xiang::Pritatia.FPMS.Xiang.KongZhi;
using Xiang::Pritatia.FPMS.Xiang.ShiTu;
using Xiang::Pritatia.FPMS.Xiang.ShuJu;
using Xiang::Pritatia.FPMS.Xiang.YeWu;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	/// <summary>
	/// 乡级系统只在进程里启动一次（离线块是进程唯一的）：启动前放好保存的数据，其中一条编号为 -1 的需求
	/// </summary>
	public class XiangGuJia : IDisposable
	{
		/// <summary>
		/// The constructor deletes and recreates this folder, so anything already in it is lost on
		/// every run.
		/// </summary>
		public readonly string WenJianLuJing = ConfigurationSettings.AppSettings["WenJianLuJing"];
		/// <summary>
		/// Six random hex digits make the submitter unique per run, so service-side lookups by
		/// submitter match only this run's row.
		/// </summary>
		public readonly string ChongFaRen = "重发" + Guid.NewGuid().ToString("N").Substring(0, 6);
		public readonly XuQiuChaXunForm JieMian;
		public readonly clsXuQiuChaXunKongZhi KongZhi;

		public XiangGuJia()
		{
			// LuRu later references X01, so this information point must exist before any entry is
			// submitted.
			clsShuJuKuFangWen.Instance.ZhiXingGengXin(new ArrayList(new string[] {
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('X01', '东村')",
				"INSERT INTO Biao_XuQiuFenLei (XuQiuDaMa, XuQiuDaMaMingXi) VALUES ('D01', '避孕药具')" }), false);
			if (Directory.Exists(WenJianLuJing))
			{
				Directory.Delete(WenJianLuJing, true);
			}
			Directory.CreateDirectory(WenJianLuJing);
			clsXianFuWu fuWu = new clsXianFuWu();
			// Both files are written before the form is constructed, so the client finds saved
			// configuration and data when it starts.
			fuWu.HuoDePeiZhi().WriteXml(Path.Combine(WenJianLuJing, "peizhi.xml"));
			DataSet shuJu = fuWu.HuoDeJiBenShuJu();
			DataTable xuQiu = shuJu.Tables.Add("XuQiu");
			xuQiu.Columns.Add("BianHao");
			xuQiu.Columns.Add("TiChuRen");
			// The single saved request carries BianHao "-1"; the first test expects the client to
			// send it to the service at startup.
			xuQiu.Rows.Add(new object[] { "-1", ChongFaRen });
			shuJu.WriteXml(Path.Combine(WenJianLuJing, "shuju.xml"));

			JieMian = new XuQiuChaXunForm();
			// Reading Handle creates the window handle without showing the form.
			IntPtr chuangKou = JieMian.Handle;
			KongZhi = (clsXuQiuChaXunKongZhi)SiYou(JieMian, "jiemianKongZhi");
		}

		public void Dispose()
		{
			// Runs once, after the last test in the "Xiang" collection.
			KongZhi.XiaoHui();
		}

		public static object SiYou(object DuiXiang, string Ming)
		{
			// Looks only at instance non-public fields declared on the runtime type; a wrong name
			// yields null from GetField and then a NullReferenceException.
			return DuiXiang.GetType().GetField(Ming, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DuiXiang);
		}

		public static bool DengDai(Func<bool> TiaoJian)
		{
			// At most 200 checks about 100 ms apart, roughly 20 seconds; DoEvents pumps the
			// message loop so callbacks queued for the form's thread can run between checks.
			for (int i = 0; i < 200; i++)
			{
				if (TiaoJian())
				{
					return true;
				}
				Application.DoEvents();
				Thread.Sleep(100);
			}
			return false;
		}

		public DataRow[] BenDiXuQiu(string TiChuRen)
		{
			DataSet xuQiu = KongZhi.HuoDeShuJu("XUQIUJIHE");
			// With no table loaded this returns an empty array; otherwise only the first table is
			// filtered by submitter.
			return xuQiu.Tables.Count == 0 ? new DataRow[0] : xuQiu.Tables[0].Select("TiChuRen='" + TiChuRen + "'");
		}

		public string LuRu(string CaiJiShiJian)
		{
			// A fresh submitter per call lets each test find its own row locally and on the
			// service.
			string ren = "录" + Guid.NewGuid().ToString("N").Substring(0, 6);
			DataSet shuJu = KongZhi.ChuangJianShuJuJi();
			DataRow hang = shuJu.Tables["ShuJu"].NewRow();
			hang["TiChuRen"] = ren;
			hang["CaiJiShiJian"] = CaiJiShiJian;
			hang["XinXiDianBianHao"] = "X01";
			shuJu.Tables["ShuJu"].Rows.Add(hang);
			// Returns the submitter, which is the only key the tests use to find this entry again.
			KongZhi.XuQiuTiJiao(shuJu);
			return ren;
		}
	}

	/// <summary>
	/// xUnit creates XiangGuJia once for every class marked [Collection("Xiang")], runs those
	/// classes one after another, and disposes it at the end.
	/// </summary>
	[CollectionDefinition("Xiang")]
	public class XiangJiHe : ICollectionFixture<XiangGuJia>
	{
	}

	[Collection("Xiang")]
	public class XiangKongZhiTests
	{
		private XiangGuJia guJia;

		public XiangKongZhiTests(XiangGuJia GuJia)
		{
			guJia = GuJia;
		}

		[Fact]
		public void QiDong_XianShiBaoCunDeXuQiu_BianHaoFuYiDeChongXinFaSong()
		{
			Assert.NotEmpty(guJia.BenDiXuQiu(guJia.ChongFaRen));
			Assert.True(XiangGuJia.DengDai(() => XianFuWuTests.FuWuXuQiu(guJia.ChongFaRen).Length == 1));
		}

		[Fact]
		public void LuRu_LiKeXianShiBianHaoFuYi_ZaiDaoXianJi()
		{
			string ren = guJia.LuRu("2026-12-05");
			// The locally shown row still carries the "-1" BianHao, before the service has stored
			// it.
			Assert.Equal("-1", guJia.BenDiXuQiu(ren)[0]["BianHao"]);
			Assert.True(XiangGuJia.DengDai(() => XianFuWuTests.FuWuXuQiu(ren).Length == 1));
			Assert.Equal("X01", XianFuWuTests.FuWuXuQiu(ren)[0]["XinXiDianBianHao"]);
		}

		[Fact]
		public void ShuaXin_XianShiXianJiDeDaFu_XieRuShuJuWenJian()
		{
			string ren = guJia.LuRu("2026-12-06");
			Assert.True(XiangGuJia.DengDai(() => XianFuWuTests.FuWuXuQiu(ren).Length == 1));
			// Posts a reply straight to the service, using the BianHao the service assigned, to
			// stand in for a county answer.
			new Pritatia.FPMS.Web.XianFuWu.XianFuWu().XuQiuFanKui(new ArrayList(new object[] { XianFuWuTests.FuWuXuQiu(ren)[0]["BianHao"].ToString(), "县计生委", "2026-12-18 09:00:00", "已安排" }));

			// The refresh must bring DaFuRen into the local rows and rewrite shuju.xml, while
			// peizhi.xml must survive the rewrite.
			guJia.KongZhi.ShuJuChaXun();
			Assert.True(XiangGuJia.DengDai(() => guJia.BenDiXuQiu(ren).Length == 1 && guJia.BenDiXuQiu(ren)[0]["DaFuRen"].Equals("县计生委")));
			Assert.Contains("县计生委", File.ReadAllText(Path.Combine(guJia.WenJianLuJing, "shuju.xml")));
			Assert.True(File.Exists(Path.Combine(guJia.WenJianLuJing, "peizhi.xml")));
		}

		[Fact]
		public void DiaoKan_QuChuYiHangXuQiu()
		{
			DataTable xuQiu = guJia.KongZhi.HuoDeShuJu("XUQIUJIHE").Tables[0];
			// The row index comes from the full XUQIUJIHE table, so HuoDeShuJu with an index is
			// expected to return just that one row.
			int hang = xuQiu.Rows.IndexOf(guJia.BenDiXuQiu(guJia.ChongFaRen)[0]);
			DataSet yiHang = guJia.KongZhi.HuoDeShuJu("XUQIUJIHE", hang);
			Assert.Single(yiHang.Tables[0].Rows);
			Assert.Equal(guJia.ChongFaRen, yiHang.Tables[0].Rows[0]["TiChuRen"]);
		}

		[Fact]
		public void LiXian_XuQiuPaiDui_ShangXianHouFaChu()
		{
			guJia.KongZhi.QiangZhiLiXian();
			string ren = guJia.LuRu("2026-12-07");
			// The pause gives a queued send time to go out; the service must still have nothing
			// while offline.
			Thread.Sleep(1500);
			Assert.Empty(XianFuWuTests.FuWuXuQiu(ren));
			Assert.NotEmpty(guJia.BenDiXuQiu(ren));

			guJia.KongZhi.QiangZhiShangXian();
			Assert.True(XiangGuJia.DengDai(() => XianFuWuTests.FuWuXuQiu(ren).Length == 1));
		}

		[Fact]
		public void GengXin_BuTiShiXinBanBenShi_FaXianXinBanBenJiuTingZhi()
		{
			// Forcing online first makes the update check active, so shifouGengXin starts true.
			guJia.KongZhi.QiangZhiShangXian();
			Assert.True((bool)XiangGuJia.SiYou(guJia.KongZhi, "shifouGengXin"));
			Directory.CreateDirectory("GengXinCeShi");
			File.WriteAllText("GengXinCeShi/a.txt", "a");
			File.WriteAllText("GengXinCeShi/manifest.xml", "<manifest version=\"9.9.9.9\" signature=\"s\"><file name=\"a.txt\" hash=\"\" /></manifest>");
			try
			{
				Assert.True(XiangGuJia.DengDai(() => !(bool)XiangGuJia.SiYou(guJia.KongZhi, "shifouGengXin")));
				Assert.False(Directory.Exists("9.9.9.9"));
			}
			finally
			{
				// Runs even when an assertion fails, so later runs do not see a stale manifest.
				Directory.Delete("GengXinCeShi", true);
			}
		}
	}

	/// <summary>
	/// 乡级的网络代理：网络服务连不上时，失败记在请求上交回离线块
	/// </summary>
	public class XiangWangLuoDaiLiTests
	{
		[Fact]
		public void ChaXun_FuWuLianBuShang_ShiBaiJiZaiQingQiuShang()
		{
			clsWangLuoDaiLi daiLi = new clsWangLuoDaiLi();
			((SoapHttpClientProtocol)XiangGuJia.SiYou(daiLi, "fuWu")).Url = "http://127.0.0.1:1/XianFuWu.asmx";
			Payload qingQiu = new Payload(null, Guid.Empty, null, null);
			// The proxy must hand back the same Payload instance instead of throwing.
			Assert.Same(qingQiu, daiLi.XuQiuChaXun(qingQiu));
			Assert.False(qingQiu.Success);
		}
	}

	/// <summary>
	/// 乡级的数据管理规则
	/// </summary>
	[Collection("Xiang")]
	public class XiangShuJuGuanLiTests
	{
		/// <summary>
		/// This cache is shared with the running client, and joining the "Xiang" collection keeps
		/// these tests from running alongside the controller tests.
		/// </summary>
		private ReferenceDataCache huanCun = OfflineBlockBuilder.Instance.ReferenceDataCache;

		private void FangRu(string Jian, DataSet ShuJu)
		{
			huanCun.Store(new ReferenceDataDefinition(Jian, 600, null), ShuJu);
		}

		private clsShuJuGuanLi KongDeShuJuGuanLi()
		{
			// Each key is overwritten with an empty DataSet and reloaded, so the manager starts
			// empty whatever earlier tests left in the cache.
			clsShuJuGuanLi guanLi = new clsShuJuGuanLi();
			guanLi.ZaiRuShuJu();
			FangRu("XUQIUJIHE", new DataSet());
			FangRu("JIBENSHUJU", new DataSet());
			FangRu("PEIZHIXINXI", new DataSet());
			guanLi.ShuJuGengXin("XUQIUJIHE");
			guanLi.ShuJuGengXin("JIBENSHUJU");
			guanLi.ShuJuGengXin("PEIZHIXINXI");
			return guanLi;
		}

		[Fact]
		public void ShuJuGengXin_LiangBianDouKongBuSuanBianHua_YouShuJuJiuTiHuan()
		{
			clsShuJuGuanLi guanLi = KongDeShuJuGuanLi();
			FangRu("XUQIUJIHE", new DataSet());
			guanLi.ShuJuGengXin("XUQIUJIHE");
			// An empty set replacing an empty set must not count as a change.
			Assert.False(guanLi.XuQiuBianHua());

			DataSet xin = new DataSet();
			xin.Tables.Add("XuQiu").Columns.Add("TiChuRen");
			xin.Tables[0].Rows.Add(new object[] { "甲" });
			FangRu("XUQIUJIHE", xin);
			guanLi.ShuJuGengXin("XUQIUJIHE");
			Assert.True(guanLi.XuQiuBianHua());
			// A non-empty set is taken over as the same instance, not a copy.
			Assert.Same(xin, guanLi.HuoDeShuJu("XUQIUJIHE"));
		}

		[Fact]
		public void ShiFouXuYaoXiaZai_QueJiBenShuJuHuoPeiZhiJiuYao()
		{
			clsShuJuGuanLi guanLi = KongDeShuJuGuanLi();
			Assert.True(guanLi.ShiFouXuYaoXiaZai());

			FangRu("PEIZHIXINXI", new clsXianFuWu().HuoDePeiZhi());
			guanLi.ShuJuGengXin("PEIZHIXINXI");
			// Configuration alone is not enough; base data is also required before no download is
			// needed.
			Assert.True(guanLi.ShiFouXuYaoXiaZai());

			FangRu("JIBENSHUJU", new clsXianFuWu().HuoDeJiBenShuJu());
			guanLi.ShuJuGengXin("JIBENSHUJU");
			Assert.False(guanLi.ShiFouXuYaoXiaZai());
		}

		[Fact]
		public void ChongXinFaSong_ZhiQuBianHaoFuYiDeXuQiu()
		{
			clsShuJuGuanLi guanLi = KongDeShuJuGuanLi();
			// With nothing loaded, the resend set has no tables at all.
			Assert.Empty(guanLi.ChongXinFaSong().Tables);

			FangRu("PEIZHIXINXI", new clsXianFuWu().HuoDePeiZhi());
			FangRu("JIBENSHUJU", new clsXianFuWu().HuoDeJiBenShuJu());
			DataSet xuQiu = new DataSet();
			DataTable biao = xuQiu.Tables.Add("XuQiu");
			biao.Columns.Add("BianHao");
			biao.Columns.Add("TiChuRen");
			biao.Columns.Add("BuZaiPeiZhi");
			biao.Rows.Add(new object[] { "-1", "未发", "x" });
			biao.Rows.Add(new object[] { "7", "已发", "y" });
			FangRu("XUQIUJIHE", xuQiu);
			guanLi.ShuJuGengXin("PEIZHIXINXI");
			guanLi.ShuJuGengXin("JIBENSHUJU");
			guanLi.ShuJuGengXin("XUQIUJIHE");

			DataTable chongFa = guanLi.ChongXinFaSong().Tables["ShuJu"];
			Assert.Single(chongFa.Rows);
			Assert.Equal("未发", chongFa.Rows[0]["TiChuRen"]);
			// Only the "-1" row is resent, in a table named ShuJu, and the extra BuZaiPeiZhi
			// column must not be carried over.
			Assert.False(chongFa.Columns.Contains("BuZaiPeiZhi"));
		}

		[Fact]
		public void XuQiuTianJia_DiYiTiaoXuQiuYeShiBianHaoFuYi()
		{
			clsShuJuGuanLi guanLi = KongDeShuJuGuanLi();
			DataTable xin = new DataTable("ShuJu");
			xin.Columns.Add("TiChuRen");
			xin.Rows.Add(new object[] { "首条" });
			DataTable xuQiu = guanLi.XuQiuTianJia(xin).Tables["XuQiu"];
			Assert.Equal("-1", xuQiu.Rows[0]["BianHao"]);

			DataTable erTiao = new DataTable("ShuJu");
			erTiao.Columns.Add("TiChuRen");
			erTiao.Rows.Add(new object[] { "二条" });
			xuQiu = guanLi.XuQiuTianJia(erTiao).Tables["XuQiu"];
			Assert.Equal(2, xuQiu.Rows.Count);
			// A second added request is appended and gets "-1" too, so each unsent row keeps that
			// marker until the service numbers it.
			Assert.Equal("-1", xuQiu.Rows[1]["BianHao"]);
		}
	}
}
