// A stand-in for the PayPal SDK's NVPCallerServices (com.paypal.sdk.services). PayPal is a payment
// service that cannot be reached from this build: Call never calls out and answers every request
// with a refusal (ACK=Failure) in the NVP response form.
using System;
using System.Net;
using com.paypal.sdk.profiles;
using com.paypal.sdk.util;

namespace com.paypal.sdk.services
{
    public class NVPCallerServices
    {
        public IAPIProfile APIProfile { get; set; }

        public NVPCallerServices()
        {
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Answers the request nvpRequest with ACK=Failure and one error (L_ERRORCODE0,
        /// L_SHORTMESSAGE0, L_LONGMESSAGE0): 10002 "Security error" when the profile has no full
        /// signature credentials, otherwise 10001 "Internal Error" as no payment service is there.
        /// The proxy is not used.
        /// </summary>
        public string Call(string nvpRequest, WebProxy proxy)
        {
            NVPCodec request = new NVPCodec();
            request.Decode(nvpRequest);

            NVPCodec response = new NVPCodec();
            response["TIMESTAMP"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            response["ACK"] = "Failure";

            IAPIProfile p = APIProfile;

            if ((p == null) || string.IsNullOrEmpty(p.APIUsername) || string.IsNullOrEmpty(p.APIPassword)
                || string.IsNullOrEmpty(p.APISignature))
            {
                response["L_ERRORCODE0"] = "10002";
                response["L_SHORTMESSAGE0"] = "Security error";
                response["L_LONGMESSAGE0"] = "Security header is not valid";
            }
            else
            {
                response["L_ERRORCODE0"] = "10001";
                response["L_SHORTMESSAGE0"] = "Internal Error";
                response["L_LONGMESSAGE0"] = "No PayPal service is reachable: " + (request["METHOD"] ?? "the request") + " is refused.";
            }

            response["L_SEVERITYCODE0"] = "Error";

            return response.Encode();
        }
    }
}
