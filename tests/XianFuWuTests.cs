/*
 * Runs the county web service through clsXianFuWu, and for replies through the XianFuWu service
 * class itself. The tests check that needs are stored and queried, that data items add or drop
 * columns, that a second reply is refused, and that configuration and basic data come back as
 * tables. Each test tags its rows with a GUID-made name, so tests sharing the database find only
 * their own row.
 */
using System;
using System.Collections;
using System.Data;
using Pritatia.FPMS.ShuJuKu;
using Pritatia.FPMS.Xiang.Web;
using Xunit;

namespace Pritatia.FPMS.Tests
{
	/// <summary>
	/// 县级网络服务：通过宿主（SOAP）或者像宿主那样直接调用服务类
	/// </summary>
	public class XianFuWuTests
	{
		private clsXianFuWu fuWu = new clsXianFuWu();

		// 像乡级系统那样：配置表 PeiZhi 加上按数据项建的 ShuJu 表
		internal static DataSet XuQiuShuJu(params string[] XiangHeZhi)
		{
			DataSet shuJu = new DataSet();
			DataTable peiZhi = new clsXianFuWu().HuoDePeiZhi().Tables["PeiZhi"].Copy();
			shuJu.Tables.Add(peiZhi);
			DataTable biao = shuJu.Tables.Add("ShuJu");
			foreach (DataRow hang in peiZhi.Rows)
			{
				biao.Columns.Add(hang["ShuJuXiangKJM"].ToString());
			}
			DataRow xin = biao.NewRow();
			for (int i = 0; i < XiangHeZhi.Length; i += 2)
			{
				xin[XiangHeZhi[i]] = XiangHeZhi[i + 1];
			}
			biao.Rows.Add(xin);
			return shuJu;
		}

		// 网络服务上这个提出人的需求
		internal static DataRow[] FuWuXuQiu(string TiChuRen)
		{
			DataSet xuQiu = new clsXianFuWu().XuQiuChaXun();
			// A result with no tables counts as no matches.
			return xuQiu.Tables.Count == 0 ? new DataRow[0] : xuQiu.Tables["XuQiu"].Select("TiChuRen='" + TiChuRen + "'");
		}

		private DataRow ChaXun(string TiChuRen)
		{
			DataRow[] hang = FuWuXuQiu(TiChuRen);
			// Fails the test unless exactly one row matches the name.
			Assert.Single(hang);
			return hang[0];
		}

		[Fact]
		public void HuoDeZhuangTai_TongGuoZhuJiFanHuiShuJuJi()
		{
			DataSet zhuangTai = fuWu.HuoDeZhuangTai();
			Assert.NotNull(zhuangTai);
			Assert.Empty(zhuangTai.Tables);
		}

		[Fact]
		public void XuQiuTiJiao_CunRuHouXuQiuChaXunFanHui()
		{
			string ren = "张" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// The apostrophe in XuQiuLeiBie checks that a quote survives storage. The expected
			// time is midnight, so only the date part of CaiJiShiJian may be kept.
			fuWu.XuQiuTiJiao(XuQiuShuJu("TiChuRen", ren, "CaiJiShiJian", "2026-12-01 08:30:00", "XuQiuLeiBie", "O'Neil"));
			DataRow hang = ChaXun(ren);
			Assert.Equal(new DateTime(2026, 12, 1), Convert.ToDateTime(hang["CaiJiShiJian"]));
			Assert.Equal("O'Neil", hang["XuQiuLeiBie"]);
			// A fresh need has no reply time yet and gets a positive BianHao.
			Assert.True(hang.IsNull("DaFuShiJian"));
			Assert.True(Convert.ToInt32(hang["BianHao"]) > 0);
		}

		[Fact]
		public void XuQiuTiJiao_XinShuJuXiangZengJiaLie_QuDiaoHouShanChuLie()
		{
			string ren = "李" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DataSet shuJu = XuQiuShuJu("TiChuRen", ren);
			DataRow xiang = shuJu.Tables["PeiZhi"].NewRow();
			xiang["ShuJuXiangKJM"] = "BeiZhu";
			xiang["ShuJuXiangKJLX"] = "字符数据类型";
			shuJu.Tables["PeiZhi"].Rows.Add(xiang);
			shuJu.Tables["ShuJu"].Columns.Add("BeiZhu");
			shuJu.Tables["ShuJu"].Rows[0]["BeiZhu"] = "新数据项";
			fuWu.XuQiuTiJiao(shuJu);
			Assert.Equal("新数据项", ChaXun(ren)["BeiZhu"]);

			// A later submission without BeiZhu must drop that column again, while the key column
			// BianHao stays.
			fuWu.XuQiuTiJiao(XuQiuShuJu("TiChuRen", ren + "2"));
			Assert.False(fuWu.XuQiuChaXun().Tables["XuQiu"].Columns.Contains("BeiZhu"));
			Assert.True(fuWu.XuQiuChaXun().Tables["XuQiu"].Columns.Contains("BianHao"));
		}

		[Fact]
		public void XuQiuTiJiao_KongShuJuBuGaiBianShuJuKu()
		{
			int qian = fuWu.XuQiuChaXun().Tables.Count == 0 ? 0 : fuWu.XuQiuChaXun().Tables["XuQiu"].Rows.Count;
			DataSet shuJu = XuQiuShuJu();
			// A ShuJu table with no rows and an unknown column must add neither rows nor the
			// column.
			shuJu.Tables["ShuJu"].Rows.Clear();
			shuJu.Tables["ShuJu"].Columns.Add("BuCunZai");
			fuWu.XuQiuTiJiao(shuJu);
			DataSet hou = fuWu.XuQiuChaXun();
			Assert.Equal(qian, hou.Tables.Count == 0 ? 0 : hou.Tables["XuQiu"].Rows.Count);
			Assert.False(hou.Tables.Count > 0 && hou.Tables["XuQiu"].Columns.Contains("BuCunZai"));
		}

		[Fact]
		public void XuQiuFanKui_DiErCiFanKuiBeiJuJue()
		{
			string ren = "王" + Guid.NewGuid().ToString("N").Substring(0, 8);
			fuWu.XuQiuTiJiao(XuQiuShuJu("TiChuRen", ren));
			string bianHao = ChaXun(ren)["BianHao"].ToString();
			Pritatia.FPMS.Web.XianFuWu.XianFuWu fuWuLei = new Pritatia.FPMS.Web.XianFuWu.XianFuWu();

			// Arguments go in the order BianHao, replier, reply time, reply text. This call goes
			// to the service class directly, not through clsXianFuWu.
			fuWuLei.XuQiuFanKui(new ArrayList(new object[] { bianHao, "县里", "2026-12-18 10:00:00", "已经安排" }));
			DataRow hang = ChaXun(ren);
			Assert.Equal("县里", hang["DaFuRen"]);
			Assert.Equal("已经安排", hang["DaFuQingKuang"]);
			Assert.Equal(new DateTime(2026, 12, 18), Convert.ToDateTime(hang["DaFuShiJian"]));

			Exception cuoWu = Assert.ThrowsAny<Exception>(() => fuWuLei.XuQiuFanKui(new ArrayList(new object[] { bianHao, "别人", "2026-12-19 10:00:00", "再答" })));
			Assert.Equal("已经有人反馈了这个信息，请刷新需求信息！", cuoWu.Message);
			Assert.Equal("县里", ChaXun(ren)["DaFuRen"]);
		}

		[Fact]
		public void HuoDeJiBenShuJu_KongShiKongShuJuJi_YouShuJuShiLiangZhangBiao()
		{
			clsShuJuKuFangWen shuJuKu = clsShuJuKuFangWen.Instance;
			// Both tables are emptied in one all-or-nothing call, after which HuoDeJiBenShuJu must
			// return a DataSet with no tables. One row in each then gives tables named XinXiDian
			// and XuQiuFenLei.
			shuJuKu.ZhiXingGengXin(new ArrayList(new string[] { "DELETE FROM Biao_XinXiDian", "DELETE FROM Biao_XuQiuFenLei" }), true);
			Assert.Empty(fuWu.HuoDeJiBenShuJu().Tables);

			shuJuKu.ZhiXingGengXin(new ArrayList(new string[] {
				"INSERT INTO Biao_XinXiDian (XinXiDianBianHao, XinXiDianXiJie) VALUES ('X01', '东村')",
				"INSERT INTO Biao_XuQiuFenLei (XuQiuDaMa, XuQiuDaMaMingXi) VALUES ('D01', '避孕药具')" }), true);
			DataSet jiBen = fuWu.HuoDeJiBenShuJu();
			Assert.Equal("东村", jiBen.Tables["XinXiDian"].Rows[0]["XinXiDianXiJie"]);
			Assert.Equal("避孕药具", jiBen.Tables["XuQiuFenLei"].Rows[0]["XuQiuDaMaMingXi"]);
		}

		[Fact]
		public void HuoDePeiZhi_FanHuiShuJuXiang()
		{
			DataTable peiZhi = fuWu.HuoDePeiZhi().Tables["PeiZhi"];
			Assert.Equal("日期数据类型", peiZhi.Select("ShuJuXiangKJM='CaiJiShiJian'")[0]["ShuJuXiangKJLX"]);
			Assert.Equal("FanKuiZu", peiZhi.Select("ShuJuXiangKJM='DaFuRen'")[0]["ShuJuZuKJM"]);
		}
	}
}
