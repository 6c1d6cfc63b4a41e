// 替身（SQL Server 的一部分）：把本项目发出的、SQLite 没有的 T-SQL 改写成 SQLite 的语句：
// select Top n、IDENTITY、ALTER TABLE … ADD a …, b …、ALTER TABLE … DROP COLUMN a, b（每列一条 ALTER）。
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Pritatia.FPMS.Stubs.SqlServer
{
	public static class clsTSql
	{
		/// <summary>
		/// Only a statement that starts with select top and a bare number is rewritten. SQL Server
		/// also accepts TOP (n) and TOP inside a subquery, and both of those pass through
		/// unchanged.
		/// </summary>
		private static readonly Regex TOP = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		/// <summary>
		/// IDENTITY(seed, increment) becomes plain INTEGER, so the seed and the step are lost.
		/// SQLite numbers rows by itself only when that column is also the PRIMARY KEY.
		/// </summary>
		private static readonly Regex IDENTITY = new Regex(@"\b(big)?int\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase);
		private static readonly Regex ALTER = new Regex(@"^\s*ALTER\s+TABLE\s+(\S+)\s+(ADD|DROP\s+COLUMN)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex GENGXIN = new Regex(@"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase);

		/// <summary>
		/// 按引号、方括号以外的分号分开语句，去掉 -- 注释和空语句
		/// </summary>
		public static List<string> FenGe(string Sql)
		{
			List<string> yuJuZu = new List<string>();
			StringBuilder dangQian = new StringBuilder();
			char yinHao = '\0';
			for (int i = 0; i < Sql.Length; i++)
			{
				char c = Sql[i];
				if (yinHao != '\0')
				{
					dangQian.Append(c);
					if (c == yinHao)
					{
						yinHao = '\0';
					}
				}
				else if (c == '\'' || c == '"' || c == '[')
				{
					yinHao = c == '[' ? ']' : c;
					dangQian.Append(c);
				}
				else if (c == '-' && i + 1 < Sql.Length && Sql[i + 1] == '-')
				{
					while (i < Sql.Length && Sql[i] != '\n')
					{
						i++;
					}
					dangQian.Append('\n');
				}
				else if (c == ';')
				{
					TianJia(yuJuZu, dangQian);
				}
				else
				{
					dangQian.Append(c);
				}
			}
			TianJia(yuJuZu, dangQian);
			return yuJuZu;
		}

		private static void TianJia(List<string> YuJuZu, StringBuilder DangQian)
		{
			string yuJu = DangQian.ToString().Trim();
			if (yuJu.Length > 0)
			{
				YuJuZu.Add(yuJu);
			}
			DangQian.Length = 0;
		}

		/// <summary>
		/// 一批 T-SQL 分开、改写成要依次执行的 SQLite 语句
		/// </summary>
		public static List<string> ZhuanHuanPi(string Sql)
		{
			List<string> jieGuo = new List<string>();
			foreach (string yuJu in FenGe(Sql))
			{
				jieGuo.AddRange(ZhuanHuan(yuJu));
			}
			return jieGuo;
		}

		/// <summary>
		/// 一条 T-SQL 语句改写成一条或几条 SQLite 语句
		/// </summary>
		public static List<string> ZhuanHuan(string YuJu)
		{
			List<string> jieGuo = new List<string>();
			Match top = TOP.Match(YuJu);
			if (top.Success)
			{
				jieGuo.Add("select " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value);
				return jieGuo;
			}
			Match alter = ALTER.Match(YuJu);
			if (alter.Success)
			{
				string qianZhui = "ALTER TABLE " + alter.Groups[1].Value + (alter.Groups[2].Value.ToUpperInvariant().StartsWith("ADD") ? " ADD COLUMN " : " DROP COLUMN ");
				foreach (string lie in DouHaoFenGe(alter.Groups[3].Value))
				{
					jieGuo.Add(qianZhui + lie);
				}
				return jieGuo;
			}
			jieGuo.Add(IDENTITY.Replace(YuJu, "INTEGER"));
			return jieGuo;
		}

		public static bool ShiGengXin(string YuJu)
		{
			return GENGXIN.IsMatch(YuJu);
		}

		// 按括号、方括号、引号以外的逗号分开
		private static List<string> DouHaoFenGe(string LieZu)
		{
			List<string> lie = new List<string>();
			int kuoHao = 0;
			char yinHao = '\0';
			int kaiShi = 0;
			for (int i = 0; i <= LieZu.Length; i++)
			{
				char c = i < LieZu.Length ? LieZu[i] : ',';
				if (yinHao != '\0')
				{
					if (c == yinHao)
					{
						yinHao = '\0';
					}
				}
				else if (c == '\'' || c == '[')
				{
					yinHao = c == '[' ? ']' : c;
				}
				else if (c == '(')
				{
					kuoHao++;
				}
				else if (c == ')')
				{
					kuoHao--;
				}
				else if (c == ',' && kuoHao == 0)
				{
					string yiLie = LieZu.Substring(kaiShi, i - kaiShi).Trim();
					if (yiLie.Length > 0)
					{
						lie.Add(yiLie);
					}
					kaiShi = i + 1;
				}
			}
			return lie;
		}
	}
}
