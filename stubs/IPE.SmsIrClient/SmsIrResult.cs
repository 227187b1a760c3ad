// Replacement for IPE.SmsIrClient's results (not served): the gateway's answer, status 1 meaning done.
namespace IPE.SmsIrClient.Models.Results
{
    public class SmsIrResult<T>
    {
        public int Status { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }

    /// <summary>
    /// The answer to a send; its caller reads only the status.
    /// </summary>
    public class SendResult
    {
    }
}
