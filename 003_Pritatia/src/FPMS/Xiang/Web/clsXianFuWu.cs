/*
 * Client proxy for a SOAP web service that exchanges DataSets. It is built on
 * SoapHttpClientProtocol, whose Invoke, BeginInvoke and EndInvoke do the serialization and
 * transport. Each operation comes as a blocking call plus a Begin/End pair for asynchronous use.
 * The End method must receive the IAsyncResult returned by the matching Begin. The endpoint
 * address comes from configuration when the object is created.
 */
namespace Pritatia.FPMS.Xiang.Web {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Data;

    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="XianFuWuSoap", Namespace="http://tempuri.org/")]
    public class clsXianFuWu : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public clsXianFuWu() {
            // Reads the same key as clsChangLiang.XIANFUWU_URI. If the setting is absent, Url is
            // left null and calls cannot reach a server.
            this.Url = System.Configuration.ConfigurationSettings.AppSettings["XianFuWu"];
        }
        #region XuQiuTiJiao
        /// <summary>
        /// The attribute sets a document/literal wrapped binding, so the parameter name XuQiuShuJu
        /// becomes an element name in the request body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/XuQiuTiJiao", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void XuQiuTiJiao(DataSet XuQiuShuJu) {
            // Sends the data set and returns nothing; a SOAP fault or transport error surfaces as
            // an exception to the caller.
            this.Invoke("XuQiuTiJiao", new object[] {
                        XuQiuShuJu});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginXuQiuTiJiao(DataSet XuQiuShuJu, System.AsyncCallback callback, object asyncState) {
            // The callback and state pass through unchanged to the IAsyncResult, which the caller
            // later hands to EndXuQiuTiJiao.
            return this.BeginInvoke("XuQiuTiJiao", new object[] {
                        XuQiuShuJu}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndXuQiuTiJiao(System.IAsyncResult asyncResult) {
            // Completes the call, and any error from the request is raised here rather than in
            // Begin.
            this.EndInvoke(asyncResult);
        }
        #endregion

        #region XuQiuChaXun
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/XuQiuChaXun", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet XuQiuChaXun() {
            // Invoke returns the response parts as an object array, with the return value in
            // element 0.
            object[] results = this.Invoke("XuQiuChaXun", new object[0]);
            // The cast assumes the response deserializes to a DataSet and throws
            // InvalidCastException otherwise.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginXuQiuChaXun(System.AsyncCallback callback, object asyncState) {
            // An empty argument array matches the operation's lack of parameters.
            return this.BeginInvoke("XuQiuChaXun", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndXuQiuChaXun(System.IAsyncResult asyncResult) {
            // Blocks until the response arrives if the call has not yet completed.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        #endregion

        #region HuoDeJiBenShuJu
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HuoDeJiBenShuJu", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet HuoDeJiBenShuJu() {
            // Same pattern as XuQiuChaXun: no arguments, with the DataSet returned in element 0.
            object[] results = this.Invoke("HuoDeJiBenShuJu", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHuoDeJiBenShuJu(System.AsyncCallback callback, object asyncState) {
            // Completed only by EndHuoDeJiBenShuJu with this IAsyncResult.
            return this.BeginInvoke("HuoDeJiBenShuJu", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndHuoDeJiBenShuJu(System.IAsyncResult asyncResult) {
            // Errors from the asynchronous request are thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        #endregion

        #region HuoDePeiZhi
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HuoDePeiZhi", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet HuoDePeiZhi() {
            // Fetches the configuration data set the same way.
            object[] results = this.Invoke("HuoDePeiZhi", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHuoDePeiZhi(System.AsyncCallback callback, object asyncState) {
            // Completed only by EndHuoDePeiZhi with this IAsyncResult.
            return this.BeginInvoke("HuoDePeiZhi", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndHuoDePeiZhi(System.IAsyncResult asyncResult) {
            // Errors from the asynchronous request are thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        #endregion

        #region HuoDeZhuangTai
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HuoDeZhuangTai", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet HuoDeZhuangTai() {
            // Same pattern again for the status operation.
            object[] results = this.Invoke("HuoDeZhuangTai", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginHuoDeZhuangTai(System.AsyncCallback callback, object asyncState) {
            // Completed only by EndHuoDeZhuangTai with this IAsyncResult.
            return this.BeginInvoke("HuoDeZhuangTai", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndHuoDeZhuangTai(System.IAsyncResult asyncResult) {
            // Errors from the asynchronous request are thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        #endregion
    }
}
