/*
 * Client-side wrappers that forward report requests to a shared remote report service and return
 * the results as DataSets or DataTables. GetRptData compresses the condition set, fetches the
 * compressed report, decompresses it and then runs LoadingReportPageData. That method reads paging
 * metadata from the "ReportPageTable" table through GetPageData, fetches the remaining pages with
 * GetPageDataTable and appends them with MergeTable. It then drops the server temp table once
 * every page is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Torvoza.ReportOld.Agent
{
    public class Report
    {
        /// <summary>
        /// 药厂自定义销售分析
        /// </summary>
        public static DataTable RptZYZDLSFX(DataSet dsCondition, string userNo)
        {
            return Service.GetReportService().RptZYZDLSFXCalculate(dsCondition, userNo);
        }
        /// <summary>
        /// 报表权限
        /// </summary>
        public static Boolean IsHasRight(String userNo, String moduleID, Torvoza.ReportOld.Agent.RegentReportService.RightType rightType)
        {
            return Service.GetReportService().IsHasRight(userNo, moduleID, rightType);
        }
        /// <summary>
        /// 检测表中是否存在该列
        /// </summary>
        public static bool IsExistsTableColumn(string tableName, string columnName)
        {
            return Service.GetReportService().ReportIsExistsTableColumn(tableName, columnName);
        }
        /// <summary>
        /// 获取上次输出项目
        /// </summary>
        public static DataTable GetSavedOutItem(string userNo, string moduleName)
        {
            return Service.GetReportService().ReportGetSavedOutItem(userNo, moduleName);
        }

        /// <summary>
        /// 获取报表数据
        /// </summary>
        public static DataSet GetRptData(string moduleName, DataSet dsCondition, string userNo)
        {
            byte[] dsConditionZip = null;
            // A null condition set is sent as a null byte array rather than compressed.
            if (dsCondition != null)
                dsConditionZip = RegentZip.ZIP.CompressDS(dsCondition);
            byte[] dsZip = Service.GetReportService().ReportGetRptDataZip(moduleName, dsConditionZip, userNo);
            DataSet dsReportData = Torvoza.Core.ZipService.DecompressBigData(dsZip);
            // Must run before returning so callers get every record in "ReportData", not just the
            // first batch the server sent inline.
            LoadingReportPageData(dsReportData);//分页加载数据
            return dsReportData;
        }

        /// <summary>
        /// 释放临时表
        /// </summary>
        public static void DropSolidTempTable(string reportTable)
        {
            Service.GetReportService().DropSolidTempTable(reportTable);
        }
        
        /// <summary>
        /// 获取分页数据
        /// </summary>
        public static void GetPageData(DataSet dsReportData, out string pageTableName,
            out int totalRecordCount, out int pageRecordCount)
        {
            pageTableName = string.Empty;
            totalRecordCount = 0;
            // Defaults used when the metadata table, its first row or a column is absent; an empty
            // table name tells LoadingReportPageData there is nothing to page.
            pageRecordCount = 1000;
            if (dsReportData.Tables.Contains("ReportPageTable"))
            {
                DataTable dtPage = dsReportData.Tables["ReportPageTable"];
                if (dtPage.Rows.Count > 0)
                {
                    // Only the first row is read; any further rows are ignored.
                    DataRow dr = dtPage.Rows[0];
                    if (dtPage.Columns.Contains("PageTableName"))
                    {
                        pageTableName = Convert.ToString(dr["PageTableName"]);
                    }
                    if (dtPage.Columns.Contains("TotalRecordCount"))
                    {
                        totalRecordCount = Convert.ToInt32(dr["TotalRecordCount"]);
                    }
                    if (dtPage.Columns.Contains("SinglePageRecordCount"))
                    {
                        pageRecordCount = Convert.ToInt32(dr["SinglePageRecordCount"]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取分页数据
        /// </summary>
        public static DataSet GetPageDataTable(string reportTable, int pageIndex, int pageRecordCount)
        {
            byte[] byPageDataZip = Service.GetReportService().GetPageDataTable(reportTable, pageIndex, pageRecordCount);
            // A null payload from the service becomes a null DataSet instead of a decompression
            // call.
            if (byPageDataZip == null) return null;
            return RegentZip.ZIP.DecompressDS(byPageDataZip);
        }

        /// <summary>
        /// 客户端分段加载数据源
        /// </summary>
        public static void LoadingReportPageData(DataSet dsReportData)
        {
            string pageTableName = string.Empty;
            int totalRecordCount = 0;
            int pageRecordCount = 1000;
            GetPageData(dsReportData, out pageTableName, out totalRecordCount, out pageRecordCount);
            // Without a page table name the report arrived complete, so no pages are fetched and
            // no temp table is dropped.
            if (string.IsNullOrEmpty(pageTableName)) return;
            Int64 readRecordCount = 0;
            int pageIndex = 0;
            DataTable dtReportData = null;
            if (dsReportData.Tables.Contains("ReportData"))
            {
                dtReportData = dsReportData.Tables["ReportData"];
                readRecordCount += dtReportData.Rows.Count;
                // Integer division turns rows already received into full pages skipped; e.g. 2000
                // inline rows with 1000 per page gives pageIndex 2, so the loop starts at page 3.
                pageIndex += dtReportData.Rows.Count / pageRecordCount;
            }
            // Continuing the example with 3500 total records, page 3 adds 1000 rows (3000 read)
            // and page 4 adds 500 (3500 read), ending the loop.
            while (readRecordCount < totalRecordCount)
            {
                pageIndex++;
                DataSet dsPage = GetPageDataTable(pageTableName, pageIndex, pageRecordCount);
                int nPageCount = dsPage.Tables["ReportData"].Rows.Count;
                if (dtReportData == null)
                    dtReportData = dsPage.Tables["ReportData"].Copy();
                else
                    MergeTable(dtReportData, dsPage.Tables["ReportData"]);
                readRecordCount += nPageCount;
                dsPage.Clear();
                dsPage.Dispose();
            }
            // A table created from a page copy is not yet in the result set, whereas an inline
            // "ReportData" table already belongs to it and is not added twice.
            if (dtReportData != null && dtReportData.DataSet != dsReportData)
            {
                dsReportData.Tables.Add(dtReportData);
            }
            // The server-side page table is released only after all pages have been read from it.
            if(!string.IsNullOrEmpty(pageTableName))
                DropSolidTempTable(pageTableName);//释放当前页
        }

        /// <summary>
        /// 合并表数据
        /// </summary>
        public static void MergeTable(DataTable dtReportData, DataTable dtPageData)
        {
            foreach (DataRow drPage in dtPageData.Rows)
            {
                // ImportRow copies values and row state into the target table, since a row owned
                // by one table cannot be added to another.
                dtReportData.ImportRow(drPage);            
            }
        }

        /// <summary>
        /// 汇总方式
        /// </summary>
        public static DataTable GetOrderMode()
        {
            // Only the first table of the returned DataSet is exposed.
            return Service.GetReportService().ReportGetOrderMode().Tables[0];
        }
        /// <summary>
        /// 获取选项
        /// </summary>
        public static string GetOptions(string optionsName)
        {
            return Service.GetReportService().ReportGetOptions(optionsName);
        }


        /// <summary>
        /// 获取扩展资料明细数据
        /// </summary>
        public static DataTable GetRptDetailData(string moduleName, object[] parameters)
        {
            byte[] dsZip = Service.GetReportService().GetRptDetailDataZip(moduleName, parameters);
            if (dsZip == null) return null;
            // The detail payload is decompressed as a DataSet and only its first table is
            // returned; a null payload yields null.
            return RegentZip.ZIP.DecompressDS(dsZip).Tables[0];
        }
    }
}
