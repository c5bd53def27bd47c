namespace WpfSmartConnect.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://localhost:55963/CTI_SmartConnectService/DuplexService/", ConfigurationName="ServiceReference1.IDuplexService", CallbackContract=typeof(WpfSmartConnect.ServiceReference1.IDuplexServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDuplexService {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "Regist")]
        void Regist(string name);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "Regist")]
        System.Threading.Tasks.Task RegistAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "UnRegist")]
        void UnRegist(string name);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "UnRegist")]
        System.Threading.Tasks.Task UnRegistAsync(string name);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "KeepAlive")]
        void KeepAlive(string name);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "KeepAlive")]
        System.Threading.Tasks.Task KeepAliveAsync(string name);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDuplexServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "SendData")]
        void SendData(string title, string msg);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "Notify_CommandCall")]
        void Notify_CommandCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://localhost:55963/CTI_SmartConnectService/DuplexService/IDuplexService/" +
            "Notify_URLCall")]
        void Notify_URLCall(string tyakusin_nichiji, string from, string to, long kokyaku_id, string kokyaku_name, string tantou_name, string syubetsu);
    }
}
