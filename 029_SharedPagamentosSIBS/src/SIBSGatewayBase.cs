using Shared.Pagamentos.Interfaces;

namespace Shared.Pagamentos.SIBS
{
    /// <summary>
    /// What the SIBS v1 and SPG v2 gateway classes hold alike: the request objects they are built
    /// with and the closing of a notification.
    /// </summary>
    public abstract class SIBSGatewayBase
    {
        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }

        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        public VisaRequestObject VisaBaseRequest { get; private set; }
        public VisaOperationstatusObject VisaBaseOperationResult { get; private set; }

        protected SIBSGatewayBase(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
        {
            MBBaseRequest = BaseRequest;
            MBBaseDelete = BaseDelete;
            MBBaseNotification = BaseNotification;
            MBBaseNotificationFinish = BaseNotificationFinish;
            MBBaseListRequest = BaseListRequest;
            MBBaseRequest.AllowsHours = true;
        }

        protected SIBSGatewayBase(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest, MBWayCheckNotificationObject BaseCheckNotification)
        {
            MBWayBaseRequest = BaseRequest;
            MBWayBaseDelete = BaseDelete;
            MBWayBaseNotification = BaseNotification;
            MBWayBaseNotificationFinish = BaseNotificationFinish;
            MBWayBaseListRequest = BaseListRequest;
            MBWayBaseCheckNotification = BaseCheckNotification;
        }

        protected SIBSGatewayBase(VisaRequestObject BaseRequest, VisaOperationstatusObject BaseOperationResult)
        {
            VisaBaseRequest = BaseRequest;
            VisaBaseOperationResult = BaseOperationResult;
        }

        public static void FinishNotification(bool success)
        {
        }

        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }

        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }
    }
}
