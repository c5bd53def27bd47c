/*
 * Action "*" lets each one-way operation accept any message action as an untyped Message in both
 * directions, so neither side waits for a reply.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SmartConnectService
{
    // サービスとコールバックを定義します
    [ServiceContract(CallbackContract = typeof(IWebSocketCallback))]
    public interface IWebSocket
    {
        [OperationContract(IsOneWay = true, Action = "*")]
        void ReceiveMessage(Message msg);
    }

    [ServiceContract]
    public interface IWebSocketCallback
    {
        [OperationContract(IsOneWay = true, Action = "*")]
        void SendData(Message msg);
    }
}
