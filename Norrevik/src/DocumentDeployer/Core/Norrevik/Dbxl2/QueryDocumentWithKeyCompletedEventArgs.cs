using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;

namespace Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2 {
    
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4016")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class QueryDocumentWithKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryDocumentWithKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public StatusInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StatusInfo)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public DocumentKeyDetails details {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DocumentKeyDetails)(this.results[1]));
            }
        }
    }
    
    
}
