/*
 * Client proxy for a SOAP web service of site directory operations, built on
 * SoapHttpClientProtocol. Each operation has three members: a blocking method that calls Invoke, a
 * Begin method that starts the same call through BeginInvoke, and an End method that finishes it
 * through EndInvoke. Every member packs its arguments into an object array in declared order. The
 * base class turns that array into the request body and turns the response back into an array
 * whose first element is the result. The endpoint is fixed in the constructor and is shared by
 * every call made through the instance.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Data;

namespace MobileSiteEditor.TeldevoWebServices {
    
    
    /// <summary>
    /// The debugger steps over these members, and the designer opens the class as code. The binding
    /// attribute gives the namespace in which request and response elements are written.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WJLoadDirectorySoap", Namespace="http://directory.example//TeldevoDirectory/")]
    public class WJLoadDirectory : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint is read from configuration only here, so a changed setting reaches only
        /// instances created afterwards. Callers can still assign Url before making a call.
        /// </summary>
        public WJLoadDirectory() {
            // The program's .config names the service (appSettings key of this class's full name).
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["MobileSiteEditor.TeldevoWebServices.WJLoadDirectory"];
            // AppSettings gives null for a missing key, which selects the built-in address. A key
            // that is present but empty is still taken as the Url.
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
            else {
                // Fallback endpoint, used only when the configuration has no entry under the
                // class's full name.
                this.Url = "http://203.0.113.10/TeldevoDirectory/Services/WJLoadDirectory.asmx";
            }
        }

        /// <summary>
        /// Sets the SOAPAction header for this operation. The arguments are sent literally as child
        /// elements of a wrapper element named after the operation, in the binding namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/LoadDirectory", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet LoadDirectory(int maxCount, int categoryID, string language) {
            // Blocks until the response arrives or the protocol's Timeout passes. A fault returned
            // by the service surfaces as a SoapException, and a transport failure as a
            // WebException. The array order must match the parameter order, because values are
            // read by position.
            object[] results = this.Invoke("LoadDirectory", new object[] {
                        maxCount,
                        categoryID,
                        language});
            // Element 0 holds the return value, and any out parameters would follow it. With none
            // here, the array has one element, already deserialized into a DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Returns at once without waiting for the server. The callback runs when the response is
        /// in, and asyncState comes back through the IAsyncResult's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginLoadDirectory(int maxCount, int categoryID, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDirectory", new object[] {
                        maxCount,
                        categoryID,
                        language}, callback, asyncState);
        }

        /// <summary>
        /// Waits if the call begun by BeginLoadDirectory has not finished yet. Any error the call
        /// met is rethrown here rather than from the Begin method.
        /// </summary>
        public System.Data.DataSet EndLoadDirectory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Same shape as LoadDirectory, but with no language argument and with the category sent as
        /// a string, so the request element carries text rather than an integer.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/LoadDirectoryNew", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet LoadDirectoryNew(int maxCount, string categoryID) {
            // maxCount stays an int. Both values follow the order of the method's parameters.
            object[] results = this.Invoke("LoadDirectoryNew", new object[] {
                        maxCount,
                        categoryID});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// The IAsyncResult returned here is the only handle to this call's result. It has to reach
        /// EndLoadDirectoryNew to obtain the DataSet or the error.
        /// </summary>
        public System.IAsyncResult BeginLoadDirectoryNew(int maxCount, string categoryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDirectoryNew", new object[] {
                        maxCount,
                        categoryID}, callback, asyncState);
        }

        /// <summary>
        /// The cast is to DataSet, the same type the blocking LoadDirectoryNew returns.
        /// </summary>
        public System.Data.DataSet EndLoadDirectoryNew(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Takes no arguments, yet the request still carries an empty wrapper element named after
        /// the operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/ListCategories", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListCategories() {
            // An empty array is passed because the operation declares no parameters.
            object[] results = this.Invoke("ListCategories", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Only the callback and state are needed, as there are no operation arguments to pack.
        /// </summary>
        public System.IAsyncResult BeginListCategories(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListCategories", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginListCategories and yields the same DataSet the blocking form would.
        /// </summary>
        public System.Data.DataSet EndListCategories(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Another parameterless lookup, built exactly like ListCategories, differing only in the
        /// operation name and action header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/ListLanguages", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListLanguages() {
            object[] results = this.Invoke("ListLanguages", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Starts ListLanguages without blocking the caller's thread.
        /// </summary>
        public System.IAsyncResult BeginListLanguages(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListLanguages", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Blocks here if the response has not arrived yet.
        /// </summary>
        public System.Data.DataSet EndListLanguages(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// The category is a string here, unlike the int categoryID taken by LoadDirectory and
        /// LoadDirectoryURL.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/ListSubCategories", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListSubCategories(string cat) {
            // A single-element array carries the one argument.
            object[] results = this.Invoke("ListSubCategories", new object[] {
                        cat});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// The single argument comes before the callback and state, which BeginInvoke keeps apart
        /// from the operation arguments.
        /// </summary>
        public System.IAsyncResult BeginListSubCategories(string cat, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListSubCategories", new object[] {
                        cat}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginListSubCategories, and any fault from the service is rethrown at this
        /// point.
        /// </summary>
        public System.Data.DataSet EndListSubCategories(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Takes one country string and returns a DataSet. The value is sent without any check or
        /// transformation on this side.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/ListCities", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListCities(string country) {
            object[] results = this.Invoke("ListCities", new object[] {
                        country});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Starts ListCities without waiting. The country value is fixed into the request at this
        /// call.
        /// </summary>
        public System.IAsyncResult BeginListCities(string country, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListCities", new object[] {
                        country}, callback, asyncState);
        }
        
        public System.Data.DataSet EndListCities(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Parameterless like ListCategories and ListLanguages, so an empty argument array is sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/ListCountries", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ListCountries() {
            object[] results = this.Invoke("ListCountries", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginListCountries(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListCountries", new object[0], callback, asyncState);
        }
        
        public System.Data.DataSet EndListCountries(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Takes a count and a language but no category, unlike LoadDirectory.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/LoadDirectories", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet LoadDirectories(int maxCount, string language) {
            // maxCount goes first and language second, matching the declared parameters.
            object[] results = this.Invoke("LoadDirectories", new object[] {
                        maxCount,
                        language});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadDirectories(int maxCount, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDirectories", new object[] {
                        maxCount,
                        language}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginLoadDirectories with the result cast to DataSet.
        /// </summary>
        public System.Data.DataSet EndLoadDirectories(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// An int category and a string type go in that order. Swapping the values would not
        /// compile, since their types differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/LoadDirectoryURL", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet LoadDirectoryURL(int categoryID, string type) {
            object[] results = this.Invoke("LoadDirectoryURL", new object[] {
                        categoryID,
                        type});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadDirectoryURL(int categoryID, string type, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDirectoryURL", new object[] {
                        categoryID,
                        type}, callback, asyncState);
        }
        
        public System.Data.DataSet EndLoadDirectoryURL(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// The string-category counterpart of LoadDirectoryURL, taking no type argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/LoadDirectoryURLNew", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet LoadDirectoryURLNew(string categoryID) {
            object[] results = this.Invoke("LoadDirectoryURLNew", new object[] {
                        categoryID});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginLoadDirectoryURLNew(string categoryID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LoadDirectoryURLNew", new object[] {
                        categoryID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginLoadDirectoryURLNew.
        /// </summary>
        public System.Data.DataSet EndLoadDirectoryURLNew(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Three positional arguments of mixed types. The int sits between the two strings, and
        /// that is the order the wrapper element receives them in.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/SearchByLocation", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SearchByLocation(string key, int countryORcity, string location) {
            object[] results = this.Invoke("SearchByLocation", new object[] {
                        key,
                        countryORcity,
                        location});
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Argument order here must stay the same as in the blocking form so that both send
        /// identical requests.
        /// </summary>
        public System.IAsyncResult BeginSearchByLocation(string key, int countryORcity, string location, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByLocation", new object[] {
                        key,
                        countryORcity,
                        location}, callback, asyncState);
        }
        
        public System.Data.DataSet EndSearchByLocation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Single-string search whose reply is a DataSet, like the other lookups.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/SearchKey", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SearchKey(string key) {
            object[] results = this.Invoke("SearchKey", new object[] {
                        key});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginSearchKey(string key, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchKey", new object[] {
                        key}, callback, asyncState);
        }
        
        public System.Data.DataSet EndSearchKey(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }

        /// <summary>
        /// Returns a string instead of a DataSet. All nine arguments are strings, so swapping two
        /// of them still compiles but sends the values under the wrong elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/SubmitSite", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SubmitSite(string Title, string url, string description, string tags, string email, string markup, string teldevoId, string acode, string mobile) {
            object[] results = this.Invoke("SubmitSite", new object[] {
                        Title,
                        url,
                        description,
                        tags,
                        email,
                        markup,
                        teldevoId,
                        acode,
                        mobile});
            // The single result is cast to string rather than DataSet.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The nine operation arguments come first, then the callback and state.
        /// </summary>
        public System.IAsyncResult BeginSubmitSite(string Title, string url, string description, string tags, string email, string markup, string teldevoId, string acode, string mobile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubmitSite", new object[] {
                        Title,
                        url,
                        description,
                        tags,
                        email,
                        markup,
                        teldevoId,
                        acode,
                        mobile}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginSubmitSite and returns the service's reply string unchanged.
        /// </summary>
        public string EndSubmitSite(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Five positional string arguments whose order here must match the operation's. The reply
        /// is a single string handed back as is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/GetTeldevoID", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTeldevoID(string strEmail, string strTeldevoID, string strPass, string strAcode, string strMobile) {
            object[] results = this.Invoke("GetTeldevoID", new object[] {
                        strEmail,
                        strTeldevoID,
                        strPass,
                        strAcode,
                        strMobile});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTeldevoID(string strEmail, string strTeldevoID, string strPass, string strAcode, string strMobile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTeldevoID", new object[] {
                        strEmail,
                        strTeldevoID,
                        strPass,
                        strAcode,
                        strMobile}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call begun with the matching Begin method for this operation.
        /// </summary>
        public string EndGetTeldevoID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// One string in and one string out. No interpretation of the reply happens in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/AddTag", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddTag(string desc) {
            object[] results = this.Invoke("AddTag", new object[] {
                        desc});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAddTag(string desc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddTag", new object[] {
                        desc}, callback, asyncState);
        }
        
        public string EndAddTag(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Sends two strings and returns the reply string unchanged. Deciding what the reply means
        /// is left to the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/CheckIDExist", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckIDExist(string Userid, string pswd) {
            object[] results = this.Invoke("CheckIDExist", new object[] {
                        Userid,
                        pswd});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckIDExist(string Userid, string pswd, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckIDExist", new object[] {
                        Userid,
                        pswd}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any fault from the service, just as the blocking CheckIDExist would.
        /// </summary>
        public string EndCheckIDExist(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <summary>
        /// Five string arguments in a fixed order. Because they share one type, the compiler cannot
        /// catch a mix-up between them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://directory.example//TeldevoDirectory/EnterMetaTags", RequestNamespace="http://directory.example//TeldevoDirectory/", ResponseNamespace="http://directory.example//TeldevoDirectory/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EnterMetaTags(string TeldevoId, string TabId, string Title, string Description, string Keywords) {
            object[] results = this.Invoke("EnterMetaTags", new object[] {
                        TeldevoId,
                        TabId,
                        Title,
                        Description,
                        Keywords});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginEnterMetaTags(string TeldevoId, string TabId, string Title, string Description, string Keywords, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnterMetaTags", new object[] {
                        TeldevoId,
                        TabId,
                        Title,
                        Description,
                        Keywords}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes BeginEnterMetaTags and returns the reply string.
        /// </summary>
        public string EndEnterMetaTags(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
