<%@ WebService Language="C#" Class="RegentReport" %>
// RegentReport Web服务的替身(stand-in):按请求和 Data.xml 计算每个回答
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using RegentZip;
using Torvoza.ReportOld.Agent.RegentReportService;

[WebService(Namespace = "http://tempuri.org/")]
public class RegentReport : WebService
{
    public CredentialSoapHeader CredentialSoapHeaderValue;
    const int PageSize = 2;
    static DataSet data;
    static Dictionary<string, DataTable> temp = new Dictionary<string, DataTable>();

    DataSet Data()
    {
        if (CredentialSoapHeaderValue == null) throw new SoapException("缺少凭据", SoapException.ClientFaultCode);
        if (data == null)
        {
            data = new DataSet();
            data.ReadXml(Server.MapPath("Data.xml"));
        }
        return data;
    }

    static object[] Pairs(DataSet ds)
    {
        if (ds == null) return new object[0];
        DataRow row = ds.Tables[0].Rows[0];
        return row.Table.Columns.Cast<DataColumn>().SelectMany(c => new[] { c.ColumnName, row[c] }).ToArray();
    }

    static DataTable Filter(DataTable t, params object[] pairs)
    {
        DataTable r = t.Clone();
        foreach (DataRow row in t.Rows)
            if (Enumerable.Range(0, pairs.Length / 2).All(i => Convert.ToString(row[(string)pairs[2 * i]]) == Convert.ToString(pairs[2 * i + 1])))
                r.ImportRow(row);
        return r;
    }

    static DataSet Page(DataTable t, int pageIndex, int pageRecordCount)
    {
        DataTable r = t.Clone();
        r.TableName = "ReportData";
        foreach (DataRow row in t.Rows.Cast<DataRow>().Skip((pageIndex - 1) * pageRecordCount).Take(pageRecordCount))
            r.ImportRow(row);
        return Set(r);
    }

    static DataSet Set(DataTable t)
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(t);
        return ds;
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public DataTable RptZYZDLSFXCalculate(DataSet dsCondition, string userNo)
    {
        return Filter(Data().Tables["sales"], Pairs(dsCondition));
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public bool IsHasRight(string userNo, string moduleID, string rightType)
    {
        return Filter(Data().Tables["rights"], "user", userNo, "module", moduleID, "right", rightType).Rows.Count > 0;
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public bool ReportIsExistsTableColumn(string tableName, string columnName)
    {
        DataTable t = Data().Tables[tableName];
        return t != null && t.Columns.Contains(columnName);
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public DataTable ReportGetSavedOutItem(string userNo, string moduleName)
    {
        return Filter(Data().Tables["outitems"], "user", userNo, "module", moduleName);
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public byte[] ReportGetRptDataZip(string moduleName, byte[] dsConditionZip, string userNo)
    {
        DataTable rows = Filter(Data().Tables[moduleName], Pairs(dsConditionZip == null ? null : ZIP.DecompressDS(dsConditionZip)));
        DataSet ds = Page(rows, 1, PageSize);
        if (rows.Rows.Count > PageSize)
        {
            string name = Guid.NewGuid().ToString();
            temp[name] = rows;
            DataTable page = ds.Tables.Add("ReportPageTable");
            foreach (string c in new[] { "PageTableName", "TotalRecordCount", "SinglePageRecordCount" })
                page.Columns.Add(c);
            page.Rows.Add(name, rows.Rows.Count, PageSize);
        }
        return ZIP.CompressDS(ds);
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public void DropSolidTempTable(string reportTable)
    {
        Data();
        temp.Remove(reportTable);
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public byte[] GetPageDataTable(string reportTable, int pageIndex, int pageRecordCount)
    {
        Data();
        DataTable t;
        return temp.TryGetValue(reportTable, out t) ? ZIP.CompressDS(Page(t, pageIndex, pageRecordCount)) : null;
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public DataSet ReportGetOrderMode()
    {
        return Set(Data().Tables["ordermodes"].Copy());
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public string ReportGetOptions(string optionsName)
    {
        DataRow[] rows = Filter(Data().Tables["options"], "name", optionsName).Select();
        return rows.Length > 0 ? (string)rows[0]["value"] : "";
    }

    [WebMethod, SoapHeader("CredentialSoapHeaderValue")]
    public byte[] GetRptDetailDataZip(string moduleName, object[] parameters)
    {
        return ZIP.CompressDS(Set(Filter(Data().Tables[moduleName], parameters)));
    }
}
