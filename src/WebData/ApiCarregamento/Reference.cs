namespace WebData.ApiCarregamento
{
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	public delegate void TransferInfoCompletedEventHandler(object sender, TransferInfoCompletedEventArgs e);
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	public delegate void AskRechargeCompletedEventHandler(object sender, AskRechargeCompletedEventArgs e);
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	public delegate void setRechargeCompletedEventHandler(object sender, setRechargeCompletedEventArgs e);

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
	public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		private System.Threading.SendOrPostCallback AskRechargeOperationCompleted;
		
		public Service1() {
			this.Url = global::WebData.Properties.Settings.Default.WebData_ApiCarregamento_Service1;
		}
		
		public event AskRechargeCompletedEventHandler AskRechargeCompleted;
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AskRecharge", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public long AskRecharge(int valor, long processo, int tipoutilizador, string Identificador, string telemovel) {
			object[] results = this.Invoke("AskRecharge", new object[] {
						valor,
						processo,
						tipoutilizador,
						Identificador,
						telemovel});
			return ((long)(results[0]));
		}
		
		public void AskRechargeAsync(int valor, long processo, int tipoutilizador, string Identificador, string telemovel) {
			this.AskRechargeAsync(valor, processo, tipoutilizador, Identificador, telemovel, null);
		}
		
		public void AskRechargeAsync(int valor, long processo, int tipoutilizador, string Identificador, string telemovel, object userState) {
			if ((this.AskRechargeOperationCompleted == null)) {
				this.AskRechargeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAskRechargeOperationCompleted);
			}
			this.InvokeAsync("AskRecharge", new object[] {
						valor,
						processo,
						tipoutilizador,
						Identificador,
						telemovel}, this.AskRechargeOperationCompleted, userState);
		}
		
		private void OnAskRechargeOperationCompleted(object arg) {
			if ((this.AskRechargeCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.AskRechargeCompleted(this, new AskRechargeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class TransferInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		internal TransferInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class AskRechargeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		internal AskRechargeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public partial class setRechargeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		internal setRechargeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
		}
	}
}
