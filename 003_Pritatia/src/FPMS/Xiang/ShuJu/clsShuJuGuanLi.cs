/*
 * Keeps the application's data sets in memory under string keys, loads them from two XML files and
 * writes them back. ZaiRuShuJu must run first, because HuoDeShuJu returns null for any key that
 * was never added. ShuJuGengXin pulls fresh sets from the offline block's reference cache and
 * saves to disk when they replace the stored ones. XuQiuTianJia queues requirement rows marked
 * with BianHao "-1". ChongXinFaSong later turns those rows into a resend data set shaped by the
 * configuration. Public methods lock on the instance, and nested calls into HuoDeShuJu work
 * because the lock is reentrant.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;

using System.IO;

using Microsoft.ApplicationBlocks.SmartClient.Offline;

using Pritatia.FPMS.Tool;



namespace Pritatia.FPMS.Xiang.ShuJu
{
	/// <summary>
	/// 数据管理
	/// </summary>
	public class clsShuJuGuanLi
	{
        /// <summary>
        /// Maps the clsChangLiang.SHUJU_ keys to DataSet values and is guarded by lock(this) in the
        /// reading and updating methods.
        /// </summary>
        private Hashtable xiangShuJu = null ;                                                              //数据

        /// <summary>
        /// Singleton instance of the offline block, read only through its ReferenceDataCache in
        /// ShuJuGengXin.
        /// </summary>
        private OfflineBlockBuilder lixianKongZhi = null ;                                                 //离线控制器

        /// <summary>
        /// Set only by updates to the requirement key, and read without the lock by XuQiuBianHua.
        /// </summary>
        private bool xuqiuShiFouBianHua = false ;                                                          //需求是否变化

        private string shujuWenJianLuJing = "shuju.xml" ;                                                  //数据文件路径
        private string peizhiWenJianLuJing = "peizhi.xml" ;                                                //配置文件路径

        
        /// <summary>
        /// 构造函数
        /// </summary>
        public clsShuJuGuanLi()
        {
            //要保存的数据
            xiangShuJu = new Hashtable();
            //离线控制
            lixianKongZhi = OfflineBlockBuilder.Instance ;

            // If the setting is absent, the null concatenates as empty, giving the root-relative
            // path "\shuju.xml".
            shujuWenJianLuJing = ConfigurationSettings.AppSettings[clsChangLiang.WENJIAN_LUJING] + "\\" + shujuWenJianLuJing ;

            peizhiWenJianLuJing = ConfigurationSettings.AppSettings[clsChangLiang.WENJIAN_LUJING]  + "\\" + peizhiWenJianLuJing ;

            
        }

        /// <summary>
        /// 从xml文档中得到数据
        /// </summary>
        public void ZaiRuShuJu()
        {
            // Any failure in this block leaves both the basic-data key and the requirement key
            // holding empty DataSets, so later reads never get null for them.
            try
            {
                //数据
                DataSet shuju = new DataSet();
                // The file holds every table in one document, as CunRuShuJu writes it.
                shuju.ReadXml(shujuWenJianLuJing);

                //拆分需求丢单和基本数据、配置信息
                DataSet jibenshuju = new DataSet();
                DataSet xuqiu = new DataSet();
                
                for(int i=0; i<shuju.Tables.Count; i++)
                {
                    DataTable danliebiao = shuju.Tables[i] ;
                    
                    // The split is by table name alone: a table named exactly "XuQiu" goes to the
                    // requirement set, and every other table goes to basic data.
                    if(danliebiao.TableName.Equals("XuQiu") == true)
                    {
                        xuqiu.Merge(danliebiao);

                    }
                    else
                    {
                        jibenshuju.Merge(danliebiao);
                    }
                    
                   
                }

                //加入hash
                xiangShuJu.Add(clsChangLiang.SHUJU_JIBENSHUJU, jibenshuju);
                // Hashtable.Add throws on an existing key, so this method is meant to run once per
                // instance.
                xiangShuJu.Add(clsChangLiang.SHUJU_XUQIU, xuqiu);


            }
            catch(Exception e)
            {

                // The exact-type check means only a missing directory is logged; a missing file or
                // bad XML falls through silently to the empty sets.
                if(e.GetType() == typeof(DirectoryNotFoundException))
                {
                    Pritatia.Tool.clsRiZhiChuLi.JiLuRiZhi("数据路径错误，不能找到数据文件的路径:"+e.Message);
                }

                xiangShuJu.Add(clsChangLiang.SHUJU_JIBENSHUJU, new DataSet());
                xiangShuJu.Add(clsChangLiang.SHUJU_XUQIU, new DataSet());
                
            }

            //配置信息
            try
            {
                
                DataSet peizhixinxi = new DataSet();
                // Loaded separately so a bad configuration file does not discard data already read
                // from shuju.xml.
                peizhixinxi.ReadXml(peizhiWenJianLuJing);

                xiangShuJu.Add(clsChangLiang.SHUJU_PEIZHIXINXI, peizhixinxi);
            }
            catch(Exception)
            {
                xiangShuJu.Add(clsChangLiang.SHUJU_PEIZHIXINXI, new DataSet());
            }

            
        }

        /// <summary>
        /// Builds a data set for resending queued requirements. Every requirement row whose Bianhao
        /// is "-1" becomes a row in the ShuJu table from ChuangJianShuJuJi. Only columns present in
        /// both tables are copied, as strings. For example, with XuQiu columns Bianhao, A, C and
        /// ShuJu columns A, B, each new row gets A copied and B left null.
        /// </summary>
        public DataSet ChongXinFaSong()
        {
            /*
             * 需求数据集在得到指定的数据集上重新发送需求
             * */

            //判断是否具备基本信息
            if(HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI).Tables.Count <1 
                ||HuoDeShuJu(clsChangLiang.SHUJU_XUQIU).Tables.Count <1)
            {
                //没有
                return new DataSet();
            }

            //需求数据集
            DataSet jibenShuJujiHe = ChuangJianShuJuJi();
            
            // Set of ShuJu column names, used only for fast ContainsKey lookups; the values are
            // unused.
            Hashtable lieming = new Hashtable();
            string lieHuoBiaoJM = "";
  
            for(int i=0; i< jibenShuJujiHe.Tables["ShuJu"].Columns.Count; i++)
            {
               lieming.Add(jibenShuJujiHe.Tables["ShuJu"].Columns[i].ColumnName, "");
            }



            DataSet xuqiuShuJu = HuoDeShuJu(clsChangLiang.SHUJU_XUQIU);

            for(int i=0; i< xuqiuShuJu.Tables["XuQiu"].Rows.Count ; i++)
            {
                // Trimmed so a value stored with surrounding spaces still matches the pending
                // marker.
                if(xuqiuShuJu.Tables["XuQiu"].Rows[i]["Bianhao"].ToString().Trim() == "-1")
                {
                    //重新发送次需求
                    DataRow xinhang = jibenShuJujiHe.Tables["ShuJu"].NewRow();

                    for(int j=0; j<xuqiuShuJu.Tables["XuQiu"].Columns.Count; j++)
                    {
                        lieHuoBiaoJM = xuqiuShuJu.Tables["XuQiu"].Columns[j].ColumnName ;
                        if(lieming.ContainsKey(lieHuoBiaoJM))
                        {
                            xinhang[lieHuoBiaoJM] = xuqiuShuJu.Tables["XuQiu"].Rows[i][lieHuoBiaoJM].ToString() ;

                        }
                        
                    }
                    jibenShuJujiHe.Tables["ShuJu"].Rows.Add(xinhang);
                }
                
            }
            
            // Besides ShuJu, the result carries the PeiZhi, XinXiDian and XuQiuFenLei tables added
            // by ChuangJianShuJuJi.
            return jibenShuJujiHe ;
        }


        /// <summary>
        /// 保存数据
        /// </summary>
        public void CunRuShuJu()
        {
            //保存数据到指定的路径上，并用xml的格式保存
            //判断目录是否存在
            try
            {
                // Creates the configured folder first so WriteXml can open the files inside it.
                if(!Directory.Exists(ConfigurationSettings.AppSettings[clsChangLiang.WENJIAN_LUJING]))
                {
                    Directory.CreateDirectory(ConfigurationSettings.AppSettings[clsChangLiang.WENJIAN_LUJING]);
                }

            
                // The configuration is written before the data file, so it is saved even if the
                // data merge or write fails.
                HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI).WriteXml(peizhiWenJianLuJing);

                //保存数据
                DataSet jibenshuju = HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU);
                DataSet xuqiu = HuoDeShuJu(clsChangLiang.SHUJU_XUQIU);

                DataSet shuju = new DataSet();
                // Merging requirements and basic data into one set gives the single-document
                // layout that ZaiRuShuJu splits again by table name.
                shuju.Merge(xuqiu);
                shuju.Merge(jibenshuju);

                shuju.WriteXml(shujuWenJianLuJing);
            }
            catch(Exception e)
            {
                // Only these two exact types get the path message; every other exception is logged
                // as a save error, and none are rethrown.
                if(e.GetType() == typeof(DirectoryNotFoundException)	||
                    e.GetType() == typeof(FileNotFoundException) )
                {
                    //记录日志
                   Pritatia.Tool.clsRiZhiChuLi.JiLuRiZhi("数据路径错误"+e.Message);
                   
                  
                }
                else
                {
                    Pritatia.Tool.clsRiZhiChuLi.JiLuRiZhi("数据保存错误"+e.Message);
                }
               
            }

            
        }

        /// <summary>
        /// 设置指定数据集
        /// </summary>
        /// <param name="ShuJuJian">数据键</param>
        public void ShuJuGengXin(string ShuJuJian)
        {
            // The cache entry must be a DataSet; anything else, or a missing entry, ends the
            // update with no change.
            DataSet ShuJu = lixianKongZhi.ReferenceDataCache.Retrieve(ShuJuJian) as DataSet ;

            if(ShuJu == null)
            {
                return ;
            }

            bool xinxibiangeng = false ;
            lock(this)
            {
                // ShuJuJiHeBiJiao reports "same" only when both sets have zero tables. A cached
                // set with tables therefore always replaces the stored one and triggers a save.
                if(ShuJuJiHeBiJiao(ShuJu, HuoDeShuJu(ShuJuJian)) == false)
                {
                    //数据不一样
                    xiangShuJu.Remove(ShuJuJian);
                    // Remove before Add because Hashtable.Add throws on an existing key.
                    xiangShuJu.Add(ShuJuJian, ShuJu);

                
                    xinxibiangeng = true ;

                    //保存到硬盘
                    CunRuShuJu();

                }

                // The flag follows only requirement updates: true after a replacement, false after
                // an unchanged fetch, and untouched for other keys.
                if(xinxibiangeng && ShuJuJian.Equals(clsChangLiang.SHUJU_XUQIU))
                {
                    xuqiuShiFouBianHua = true ;
                }
                else if(!xinxibiangeng && ShuJuJian.Equals(clsChangLiang.SHUJU_XUQIU))
                {
                    xuqiuShiFouBianHua = false;                   
                }
            }
        }

        /// <summary>
        /// 得到指定的数据
        /// </summary>
        /// <param name="ShuJuJian">数据键</param>
        /// <returns></returns>
        public DataSet HuoDeShuJu(string ShuJuJian)
        {
            DataSet jieguo = null ;
            lock(this)
            {
                // A missing key gives null rather than an empty set, which callers that read
                // Tables directly rely on never happening after ZaiRuShuJu.
                if(xiangShuJu.ContainsKey(ShuJuJian) == false)
                {
                    return null ;
                }
                // After the ContainsKey check the walk always stops on the matching entry, so
                // Value below belongs to ShuJuJian.
                IDictionaryEnumerator ienum = xiangShuJu.GetEnumerator();            
                while(ienum.MoveNext())
                {
                    if(ienum.Key.Equals(ShuJuJian))
                    {
                        break ;
                    }
                }

                jieguo = ienum.Value as DataSet ; 

            }
            return jieguo ;
        }

        /// <summary>
        /// Reports the flag set by the last ShuJuGengXin call for the requirement key.
        /// </summary>
        public bool XuQiuBianHua()
        {
            return xuqiuShiFouBianHua ;
        }

        /// <summary>
        /// 设置是否需要重新下载
        /// </summary>
        public bool ShiFouXuYaoXiaZai()
        {
            //判断有没有基本数据，有基本数据，或有配置信息，就可以不用下载
            DataSet jibenshuju = HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU);
            DataSet peizhixinxi = HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI);

            // Returns false only when both basic data and configuration each hold at least one
            // table.
            if(jibenshuju.Tables.Count == 0 || peizhixinxi.Tables.Count == 0)
            {
                return true ;
            }
            else
            {
                return false ;
            }
        }

        /// <summary>
        /// 在数据集上添加需求
        /// </summary>
        /// <param name="xinXuQiu">新需求</param>
        public DataSet XuQiuTianJia(DataTable xinXuQiu)
        {
            //暂时不用，可以在断线后，添加需求
            lock(this)
            {
                DataSet xuqiushuju = HuoDeShuJu(clsChangLiang.SHUJU_XUQIU);
                DataSet xinXuQiuJiHe = null ;

                // With no stored requirement tables, the incoming table becomes the XuQiu table.
                // Its TableName is changed on the caller's object.
                if(xuqiushuju.Tables.Count < 1)
                {
                    xinXuQiuJiHe = new DataSet() ;
                    xinXuQiu.TableName = "XuQiu" ;
                    xinXuQiuJiHe.Merge(xinXuQiu);

                    DataColumn bianhao = new DataColumn("BianHao");
                    // "-1" is the pending marker that ChongXinFaSong selects.
                    bianhao.DefaultValue = "-1";
                    xinXuQiuJiHe.Tables["XuQiu"].Columns.Add(bianhao);
                
                }
                else
                {
                    // The stored set is changed in place, so the instance held in the Hashtable
                    // already reflects the new row.
                    xinXuQiuJiHe = xuqiushuju ;

                    string lieHuoBiaoJM = "";
                    Hashtable lieming = new Hashtable();
                    for(int i=0; i < xinXuQiuJiHe.Tables["XuQiu"].Columns.Count; i++)
                    {
                        lieming.Add(xinXuQiuJiHe.Tables["XuQiu"].Columns[i].ColumnName, "");
                    }
                    
                    //添加列
                    for(int i=0; i< xinXuQiu.Columns.Count; i++)
                    {
                        lieHuoBiaoJM = xinXuQiu.Columns[i].ColumnName ;
                        if(!lieming.ContainsKey(lieHuoBiaoJM))
                        {
                            
                            // New columns use the default DataColumn type, string, matching the
                            // ToString values copied below.
                            DataColumn lie = new DataColumn();
                            lie.ColumnName = lieHuoBiaoJM ;
                            lie.AllowDBNull = true ;
				        
                            xinXuQiuJiHe.Tables["XuQiu"].Columns.Add(lie);
                        }

                    }

                    //添加编号列
                    if(!lieming.ContainsKey("BianHao"))
                    {
                        DataColumn lie = new DataColumn();
                        lie.ColumnName = "BianHao" ;
                        lie.AllowDBNull = true ;
				        
                        xinXuQiuJiHe.Tables["XuQiu"].Columns.Add(lie);
                    }
                    
                    //添加新数据
                    DataRow newhang = xinXuQiuJiHe.Tables["XuQiu"].NewRow();
                    for(int i=0; i< xinXuQiu.Columns.Count; i++)
                    {
                        lieHuoBiaoJM = xinXuQiu.Columns[i].ColumnName ;

                        // Null fields are skipped so the new row keeps the column's null or
                        // default value.
                        if(xinXuQiu.Rows[0].IsNull(lieHuoBiaoJM))
                        {
                            continue ;
                        }
                        
                        newhang[lieHuoBiaoJM] = xinXuQiu.Rows[0][lieHuoBiaoJM].ToString();
                        
                    }
                    newhang["BianHao"] = "-1";
                    xinXuQiuJiHe.Tables["XuQiu"].Rows.Add(newhang);

                    
                }

                xiangShuJu.Remove(clsChangLiang.SHUJU_XUQIU);
                // Re-stores the set under the requirement key, which matters when it was newly
                // built above.
                xiangShuJu.Add(clsChangLiang.SHUJU_XUQIU, xinXuQiuJiHe);

                // Called while still holding the lock; the nested lock in HuoDeShuJu re-enters it.
                CunRuShuJu();

                return xinXuQiuJiHe ;

            }
        }

        #region 私有方法

        /// <summary>
        /// 创建数据集
        /// </summary>
        /// <returns></returns>
        public DataSet ChuangJianShuJuJi()
        {
            DataSet ShuJuJi = new DataSet();

            DataSet DingYi = HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI);
            // Copy() is needed because a DataTable can belong to only one DataSet.
            ShuJuJi.Tables.Add(DingYi.Tables["PeiZhi"].Copy());

            DataTable ShuJu = new DataTable("ShuJu") ;

            for(int i=0; i<DingYi.Tables["PeiZhi"].Rows.Count; i++)
            {
                DataColumn lie = new DataColumn();
                lie.ColumnName = DingYi.Tables["PeiZhi"].Rows[i]["ShuJuXiangKJM"].ToString().Trim() ;
                ShuJu.Columns.Add(lie);
            }

            ShuJuJi.Tables.Add(ShuJu);

            DingYi = HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU);

            ShuJuJi.Tables.Add(DingYi.Tables["XinXiDian"].Copy());
            ShuJuJi.Tables.Add(DingYi.Tables["XuQiuFenLei"].Copy());

            return ShuJuJi ;
        }

        /// <summary>
        /// Returns true only when both sets have no tables at all; any other pair counts as
        /// different.
        /// </summary>
        private bool ShuJuJiHeBiJiao(DataSet ShuJu1, DataSet ShuJu2)
        {
            if(ShuJu1.Tables.Count == ShuJu2.Tables.Count && ShuJu1.Tables.Count == 0)
            {
                //未下载成果
                return true ;
            }

            return false ;
        }
        #endregion

    }
}
