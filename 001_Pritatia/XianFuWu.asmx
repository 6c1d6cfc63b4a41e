<%@ WebService Language="c#" Class="Pritatia.FPMS.Web.XianFuWu.XianFuWu" %>
