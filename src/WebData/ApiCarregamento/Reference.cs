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
}
