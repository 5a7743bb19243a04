/*
 * Wraps PayPal's name-value-pair API for a credential check and the three Express Checkout steps:
 * SetExpressCheckout, GetExpressCheckoutDetails and DoExpressCheckoutPayment. Each step has a Data
 * class that writes its request keys into an NVPCodec, a call method that encodes it, sends it
 * through an NVPCallerServices and decodes the reply, and a Result class derived from
 * PayPalNVPRequestResult that reads fields and the first error from the decoded codec. A reply
 * counts as OK when ACK is Success or SuccessWithWarning; any other reply becomes an error result
 * that still carries the decoder. Exceptions thrown in the call methods are caught and returned
 * inside the result instead of propagating. The checkout calls use the Profile property and Proxy,
 * while TestConnexion takes its profile as an argument.
 */
using System;
using System.ComponentModel;
using System.Net;

using com.paypal.sdk.profiles;
using com.paypal.sdk.services;
using com.paypal.sdk.util;

namespace Zenrotix.PayPalNVPLibrary
{
	/// <summary>
	/// Holds the connection settings shared by every call: Profile supplies the API credentials and
	/// environment, and Proxy is passed to each outgoing request. Callers chain the checkout steps
	/// by feeding the Token from SetExpressCheckout, and then the Token and PayerID read by
	/// GetExpressCheckoutDetails, into the next Data object.
	/// </summary>
	public class PayPalAPI
	{
		private NVPCallerServices _caller = null;
    /// <summary>
    /// Copied onto each new NVPCallerServices by PayPalAPIInitialize, and read by UseSandBox to
    /// choose the redirect host.
    /// </summary>
    private IAPIProfile _profile = null;
    public IAPIProfile Profile
    {
      get { return _profile; }
      set { _profile = value; }
    }

    /// <summary>
    /// Handed to caller.Call on every request, including TestConnexion; it may stay null.
    /// </summary>
    private WebProxy _proxy = null;
    public WebProxy Proxy
    {
      get { return _proxy; }
      set { _proxy = value; }
    }

		private string _baseUrl="";
    public string UrlBase
    {
      get { return _baseUrl; }
      set { _baseUrl = value; }
    }

    /// <summary>
    /// Reads _profile directly, so Profile must be set first; with a null profile the getter
    /// throws, and inside SetExpressCheckout that surfaces as an EXC result.
    /// </summary>
    public bool UseSandBox
    {
      get { return (_profile.TypeEnvironment == EnvironmentPayPal.SandBox); }
    }

    /// <summary>
    /// Gives the host label used when SetExpressCheckout builds the redirect URL: "sandbox" for the
    /// sandbox environment and an empty string otherwise.
    /// </summary>
    public string Environnment
    {
      get 
      {
        if (UseSandBox)
          return "sandbox";
        else
          return "";
      }
    }
    public PayPalAPI()
		{
		}

		/// <summary>
		/// Builds a fresh caller per request from the current Profile, so a change to Profile
		/// applies to the next call without any other reset.
		/// </summary>
		public NVPCallerServices PayPalAPIInitialize()
		{
			NVPCallerServices caller=new NVPCallerServices();
			caller.APIProfile=this.Profile;
			return caller;
		}

		#region TestConnexion

    /// <summary>
    /// Base for every result type: keeps the decoded reply in Data and offers lookups that return
    /// null or a default rather than throwing when Data or a key is missing.
    /// </summary>
    public class PayPalNVPRequestResult
    {
      public NVPCodec Data
      {
        get { return _resultData; }
        set { _resultData = value; }
      }
      /// <summary>
      /// Only the first error slot (index 0) is read, so when the reply lists several errors, the
      /// later ones are reachable only through Data.
      /// </summary>
      public string ErrorCode
      {
        get { return GetData("L_ERRORCODE0"); }
      }
      public string ErrorShortMessage
      {
        get { return GetData("L_SHORTMESSAGE0"); }
      }
      public string ErrorLongMessage
      {
        get { return GetData("L_LONGMESSAGE0"); }
      }

      NVPCodec _resultData = null;

      public PayPalNVPRequestResult()
      { }
      public PayPalNVPRequestResult(NVPCodec data)
      {
        _resultData = data;
      }

      /// <summary>
      /// Returns null when no codec was stored (as in the exception constructors) or when the key
      /// is absent, so callers can compare with string literals without a prior check.
      /// </summary>
      protected string GetData(string key)
      {
        if((_resultData!=null)&&(_resultData[key]!=null))
          return _resultData[key];
        return null;
      }
      /// <summary>
      /// Gives three distinct outcomes: the parsed number, 0.0 when the codec or key is missing,
      /// and -1.0 when the text cannot be parsed.
      /// </summary>
      protected double GetDataDouble(string key)
      {
        try
        {
          if ((_resultData != null) && (_resultData[key] != null))
          {
            string data=_resultData[key];
            // Strips "," as a thousands separator, then parses with the invariant culture, where "."
            // is the decimal separator. For example, "1,234.56" becomes "1234.56", which parses to
            // 1234.56.
            double val=Convert.ToDouble(data.Replace(",", ""), System.Globalization.CultureInfo.InvariantCulture);
            return val;
          }
        }
        catch (Exception)
        {
          return -1.0;
        }
        return 0.0;
      }

    }

		/// <summary>
		/// UNDEF is the field default until a constructor sets a state; ErrorException is set only
		/// by the Exception constructor of TestConnexionResult.
		/// </summary>
		public enum VerificationPayPalAPI
		{
			UNDEF,
			OK,
			BadUserNameOrPassword,
			AccountAnomaly,
			AccountRestricted,
      Error,
      ErrorException,
      // other names of the same values
      UserNameOrPasswordOk = OK,
      AccountProblem = AccountAnomaly,
      TimeoutException = Error,
      UnknownException = ErrorException
		}

    /// <summary>
    /// Resultat de la methode TestConnexion
    /// </summary>
    public class TestConnexionResult : PayPalNVPRequestResult
    {
      /// <summary>
      /// Resultat de la méthode TestConnexion
      /// </summary>
      public VerificationPayPalAPI Resultat
      {
        get { return _resultatConnexion; }
        set { _resultatConnexion = value; }
      }
      /// <summary>
      /// Exception reçu par le tryCatch durant l'utilisation de TestConnexion
      /// </summary>
      public Exception Exception
      {
        get { return _exc; }
        set { _exc = value; }
      }

      /// <summary>
      /// Resultat de la méthode TestConnexion
      /// </summary>
      protected VerificationPayPalAPI _resultatConnexion = VerificationPayPalAPI.UNDEF;
      /// <summary>
      /// Exception reçu par le tryCatch durant l'utilisation de TestConnexion
      /// </summary>
      protected Exception _exc = null;

      /// <summary>
      /// Delegates with a null codec, so ErrorCode and the message properties all return null on
      /// this result.
      /// </summary>
      public TestConnexionResult(VerificationPayPalAPI etat):this(etat,null)
      {
      }

      public TestConnexionResult(VerificationPayPalAPI etat, NVPCodec data)
        : base(data)
      {
        Resultat = etat;
      }

      /// <summary>
      /// Calls the parameterless base constructor, so Data stays null and every error property
      /// returns null; the caught exception is the only detail kept.
      /// </summary>
      public TestConnexionResult(Exception exc)
      {
        Resultat = VerificationPayPalAPI.ErrorException;
        Exception = exc;
      }
    }

    /// <summary>
    /// Test le login/password du wallet
    /// </summary>
    /// <returns>Le résultat de la fonction</returns>
    public TestConnexionResult TestConnexion(IAPIProfile profile)
    {
      // Every path returns a result; network or codec failures come back as ErrorException with
      // the exception attached.
      try
      {
        NVPCallerServices caller=new NVPCallerServices();
        caller.Initialize();
        // Uses the profile passed in rather than the Profile property, so credentials can be
        // checked before they are stored on this instance.
        caller.APIProfile = profile;

        NVPCodec encoder = new NVPCodec();
        // A TransactionSearch is used only as a probe: the code reads nothing but ACK and the
        // error fields of the reply.
        encoder["METHOD"] = "TransactionSearch";
        encoder["TRXTYPE"] = "Q";

        // Start and end are set to the same instant, so the search spans no time.
        encoder["STARTDATE"] = "1947-1-1T0:0:0";
        encoder["ENDDATE"] = "1947-1-1T0:0:0";

        string pStrrequestforNvp = encoder.Encode();
        string pStresponsenvp = caller.Call(pStrrequestforNvp, this.Proxy);

        NVPCodec decoder = new NVPCodec();
        decoder.Decode(pStresponsenvp);

        string strAck = decoder["ACK"];
        // Either success value means the credentials were accepted, and the decoded reply is kept
        // in the result.
        if ((strAck != null) && ((strAck == "Success") || (strAck == "SuccessWithWarning")))
        {
          return new TestConnexionResult(VerificationPayPalAPI.OK, decoder);
        }

        // Starts as Error and is narrowed below only for recognised messages; a missing ACK or any
        // other ACK value leaves it at Error.
        TestConnexionResult res = new TestConnexionResult(VerificationPayPalAPI.Error, decoder);

        if(strAck!=null)
        {
          if ((strAck == "Error") || (strAck == "Failure"))
          {
            // Narrowing happens only when ACK is Error or Failure and the first error code is
            // exactly "10002"; any other code stays Error.
            if (res.ErrorCode == "10002")
            {
              if ((res.ErrorShortMessage == "Security error") 
                || (res.ErrorShortMessage == "Authentication/Authorization Failed"))
              {
                // Matching is exact and case-sensitive, so a long message with different wording
                // or casing leaves the result at Error.
                if ((res.ErrorLongMessage == "Username/Password is incorrect")
                  || (res.ErrorLongMessage == "Security header is not valid"))
                  res.Resultat = VerificationPayPalAPI.BadUserNameOrPassword;
                else if ((res.ErrorLongMessage == "Account is locked or inactive")
                  || (res.ErrorLongMessage == "API access is disabled for this account")
                  || (res.ErrorLongMessage == "Account is not verified"))
                  res.Resultat = VerificationPayPalAPI.AccountAnomaly;
              }
              // Tested separately from the block above; since the short message cannot equal two
              // strings at once, at most one of the two checks changes Resultat.
              if (res.ErrorShortMessage == "Restricted account")
                res.Resultat = VerificationPayPalAPI.AccountRestricted;
            }
          }
        }
        return res;
      }
      catch (Exception exc)
      {
        // Wraps the exception so callers read the failure from Resultat and Exception instead of
        // catching it.
        TestConnexionResult res = new TestConnexionResult(exc);
        return res;
      }
    }

		#endregion

		#region SetExpressCheckout

    /// <summary>
    /// Collects the SetExpressCheckout request; the constructors set the amount and return/cancel
    /// URLs, and the optional properties are written out by GetParameters only when they pass its
    /// format checks.
    /// </summary>
    public class SetExpressCheckoutData
    {
      /// <summary>
      /// These constants are written into every request, and callers cannot change them.
      /// </summary>
      private const string _method = "SetExpressCheckout";
      private const string _paymentAction = "Sale";
      private const string _landingPage = "Billing";
      private const string _solutionType = "Sole";

      private double _amount;
      public double Amount
      {
        get { return _amount; }
        set { _amount = value; }
      }
      private string _currencyCode = "EUR";
      public string CurrencyCode
      {
        get { return _currencyCode; }
        set { _currencyCode = value; }
      }
      private string _localeCode = "FR";
      public string LocaleCode
      {
        get { return _localeCode; }
        set { _localeCode = value; }
      }
      private string _returnUrl;
      public string ReturnURL
      {
        get { return _returnUrl; }
        set { _returnUrl = value; }
      }
      private string _cancelUrl;
      public string CancelURL
      {
        get { return _cancelUrl; }
        set { _cancelUrl = value; }
      }
      private string _email;
      public string Email
      {
        get { return _email; }
        set { _email = value; }
      }
      /// <summary>
      /// Kept as the "1"/"0" text written to the NOSHIPPING key; it starts at "1", so NoShipping is
      /// true unless set otherwise.
      /// </summary>
      private string _noshipping = "1";
      public bool NoShipping
      {
        get { return _noshipping == "1"; }
        set { _noshipping = (value) ? "1" : "0"; }
      }
      /// <summary>
      /// Gives GetParameters the raw text behind NoShipping; the public setter writes only "1" or
      /// "0".
      /// </summary>
      private string NoShippingStr
      {
        get { return _noshipping; }
        set { _noshipping = value; }
      }
      private string _desc;
      public string Description
      {
        get { return _desc; }
        set { _desc = value; }
      }
      private string _custom;
      public string Custom
      {
        get { return _custom; }
        set { _custom = value; }
      }

      /// <summary>
      /// Defaults to "continue"; GetParameters sends it only when it equals "commit" or "continue"
      /// ignoring case.
      /// </summary>
      private string _useraction = "continue";
      public string UserAction
      {
        get { return _useraction; }
        set { _useraction = value; }
      }

      /// <summary>
      /// The header and colour fields start empty, and GetParameters leaves empty values out of the
      /// request.
      /// </summary>
      private string _hdrImg = "";
      public string HdrImg
      {
        get { return _hdrImg; }
        set { _hdrImg = value; }
      }
      private string _hdrBackColor = "";
      public string HdrBackColor
      {
        get { return _hdrBackColor; }
        set { _hdrBackColor = value; }
      }
      private string _hdrBorderColor = "";
      public string HdrBorderColor
      {
        get { return _hdrBorderColor; }
        set { _hdrBorderColor = value; }
      }
      private string _payflowColor = "";
      public string PayFlowColor
      {
        get { return _payflowColor; }
        set { _payflowColor = value; }
      }

      /// <summary>
      /// CurrencyCode keeps its "EUR" default in this overload; LocaleCode keeps "FR" in both.
      /// </summary>
      public SetExpressCheckoutData(double amount, string returnURL, string cancelURL)
      {
        Amount = amount;
        ReturnURL = returnURL;
        CancelURL = cancelURL;
      }
      public SetExpressCheckoutData(double amount, string currency, string returnURL, string cancelURL)
      {
        Amount = amount;
        CurrencyCode = currency;
        ReturnURL = returnURL;
        CancelURL = cancelURL;
      }

      /// <summary>
      /// Retourne les paramètres de la structure sous forme de NVPCodec
      /// </summary>
      /// <returns>Objet (NVPCodec)</returns>
      public NVPCodec GetParameters()
      {
        // The boolean from the overload is not checked; with a fresh codec it is false only if an
        // exception was thrown while keys were being set, and the keys written before that point
        // remain.
        NVPCodec encoder = new NVPCodec();
        GetParameters(encoder);
        return encoder;
      }

      /// <summary>
      /// Encode les parametres pour la méthode SetExpressCheckout
      /// </summary>
      /// <returns>Booleen</returns>
      public bool GetParameters(NVPCodec encoder)
      {
        // Returns false without touching anything when no codec is given; true means every key was
        // written.
        if (encoder == null)
          return false;

        try
        {
          // METHOD, RETURNURL, CANCELURL, PAYMENTACTION, AMT, SOLUTIONTYPE and LANDINGPAGE are
          // written on every call; the keys after them depend on their values.
          encoder["METHOD"] = _method;

          encoder["RETURNURL"] = ReturnURL;
          encoder["CANCELURL"] = CancelURL;

          encoder["PAYMENTACTION"] = _paymentAction;
          // Formats with the current culture and then swaps the comma for a point, so 12.5 becomes
          // "12.50" under both English and French cultures.
          encoder["AMT"] = Amount.ToString("0.00").Replace(",", ".");
          encoder["SOLUTIONTYPE"] = _solutionType;
          encoder["LANDINGPAGE"] = _landingPage;
          // Sent only when exactly two characters long, so the default "FR" is sent while "fr-FR"
          // is dropped.
          if ((LocaleCode != null) && (LocaleCode.Length == 2))
            encoder["LOCALECODE"] = LocaleCode;

          if ((HdrImg != null) && (HdrImg.Length > 0))
            encoder["HDRIMG"] = HdrImg;
          // Each colour is sent only when it has exactly six characters; any other length,
          // including the empty default, omits the key.
          if ((HdrBorderColor != null) && (HdrBorderColor.Length == 6))
            encoder["HDRBORDERCOLOR"] = HdrBorderColor;
          if ((HdrBackColor != null) && (HdrBackColor.Length == 6))
            encoder["HDRBACKCOLOR"] = HdrBackColor;
          if ((PayFlowColor != null) && (PayFlowColor.Length == 6))
            encoder["PAYFLOWCOLOR"] = PayFlowColor;


          // An empty or null currency omits CURRENCYCODE, so the request goes without one rather
          // than with an empty value.
          if ((CurrencyCode != null) && (CurrencyCode != ""))
            encoder["CURRENCYCODE"] = CurrencyCode;

          if ((Email != null) && (Email.Length > 0))
            encoder["EMAIL"] = Email;
          if ((Description != null) && (Description.Length > 0))
            encoder["DESC"] = Description;
          if ((Custom != null) && (Custom.Length > 0))
            encoder["CUSTOM"] = Custom;

          // NOSHIPPING is sent only as "0" or "1".
          if ((NoShippingStr != null) && ((NoShippingStr == "0") || (NoShippingStr == "1")))
            encoder["NOSHIPPING"] = NoShippingStr;

          // The value is compared in lower case but sent as given, so "Commit" is accepted and
          // passed through as "Commit".
          if ((UserAction != null) && ((UserAction.ToLower() == "commit") || (UserAction.ToLower() == "continue")))
            encoder["USERACTION"] = UserAction;

          return true;
        }
        catch (Exception exc)
        {
          return false;
        }
      }
    }

    /// <summary>
    /// UNDEF is the field default in the result; eFonctionEffectuee shares the value of OK, so the
    /// two names compare equal.
    /// </summary>
    public enum ResultatSetExpressCheckout
    {
      OK,
      ERR,
      EXC,
      UNDEF,
      eFonctionEffectuee = OK // another name of OK
    }

    /// <summary>
    /// Built by SetExpressCheckout: on success it carries the returned TOKEN and the browser
    /// RedirectURL, while on error both stay empty and the reply is kept in Data.
    /// </summary>
    public class SetExpressCheckoutResult : PayPalNVPRequestResult
    {
      public ResultatSetExpressCheckout Resultat
      {
        get { return _resultat; }
        set { _resultat = value; }
      }
      public string Token
      {
        get { return _token; }
        set { _token = value; }
      }
      public string RedirectURL
      {
        get { return _redirectURL; }
        set { _redirectURL = value; }
      }
      /// <summary>
      /// Exception reçu par le tryCatch durant l'utilisation de SetExpressCheckout
      /// </summary>
      public Exception Exception
      {
        get { return _exc; }
        set { _exc = value; }
      }

      /// <summary>
      /// Passes an empty token and a null RedirectURL with no codec, so the error properties return
      /// null.
      /// </summary>
      public SetExpressCheckoutResult(ResultatSetExpressCheckout resultat):this(resultat,"",null)
      {
      }
      public SetExpressCheckoutResult(ResultatSetExpressCheckout resultat, string token, string redirectURL)
        : this(resultat, token, redirectURL, null)
      {
      }

      ResultatSetExpressCheckout _resultat= ResultatSetExpressCheckout.UNDEF;
      string _token="";
      string _redirectURL="";
      Exception _exc=null;

      public SetExpressCheckoutResult(ResultatSetExpressCheckout resultat, string token, string redirectURL, NVPCodec data)
        : base(data)
      {
        Resultat = resultat;
        Token = token;
        RedirectURL = redirectURL;
      }
      public SetExpressCheckoutResult(ResultatSetExpressCheckout resultat, NVPCodec data)
        : this(resultat, "", "", data)
      { }

      /// <summary>
      /// Uses the parameterless base constructor, so Data is null, Token and RedirectURL keep their
      /// "" defaults, and the failure is available only through Exception.
      /// </summary>
      public SetExpressCheckoutResult(Exception Exc)
      {
        Resultat = ResultatSetExpressCheckout.EXC;
        Exception = Exc;
      }
    }

    /// <summary>
    /// Call the SetExpressCheckout method
    /// </summary>
    /// <param name="data">Data</param>
    /// <returns>Result</returns>
    public SetExpressCheckoutResult SetExpressCheckout(SetExpressCheckoutData data)
    {
      try
      {
        // A null data argument throws here, and the catch turns it into an EXC result.
        NVPCallerServices caller=PayPalAPIInitialize();

        // Encodes through the Data object and hands the codec to the overload below, which runs
        // the request.
        NVPCodec encoder=data.GetParameters();
        return SetExpressCheckout(encoder);
      }
      catch (Exception exc)
      {
        SetExpressCheckoutResult res = new SetExpressCheckoutResult(exc);
        return res;
      }
    }

    /// <summary>
    /// Call the SetExpressCheckout method
    /// </summary>
    /// <param name="encoder">NVPCodec</param>
    /// <returns>Result</returns>
    public SetExpressCheckoutResult SetExpressCheckout(NVPCodec encoder)
    {
      try
      {
        // Uses the current Profile; the overload accepts any prebuilt codec, so keys added outside
        // SetExpressCheckoutData are sent too.
        NVPCallerServices caller=PayPalAPIInitialize();

        string pStrrequestforNvp = encoder.Encode();
        string pStresponsenvp = caller.Call(pStrrequestforNvp, this.Proxy);

        NVPCodec decoder = new NVPCodec();
        decoder.Decode(pStresponsenvp);

        // Only Success and SuccessWithWarning lead to a redirect URL; a missing ACK or any other
        // value gives ERR.
        string strAck = decoder["ACK"];
        if ((strAck != null) && ((strAck == "Success") || (strAck == "SuccessWithWarning")))
        {
          string domain="www."+ Environnment;
          if (!domain.EndsWith("."))
            domain+=".";
          domain+="paypal.com";
          // The TOKEN value is appended after "token="; when the reply has no TOKEN, concatenating
          // null adds nothing and the URL ends with "token=".
          string RedirectURL = "https://" + domain+"/cgi-bin/webscr?cmd=_express-checkout&&token=";
          RedirectURL+=decoder["TOKEN"];
          SetExpressCheckoutResult res = new SetExpressCheckoutResult(ResultatSetExpressCheckout.OK, decoder["TOKEN"], RedirectURL, decoder);
          return res;
        }

        // The decoder is kept so the caller can read ErrorCode and the messages; Token and
        // RedirectURL stay empty.
        SetExpressCheckoutResult serr = new SetExpressCheckoutResult(ResultatSetExpressCheckout.ERR, decoder);
        return serr;
      }
      catch (Exception exc)
      {
        SetExpressCheckoutResult res = new SetExpressCheckoutResult(exc);
        return res;
      }
    }

		#endregion

		#region GetExpressCheckoutDetails

    /// <summary>
    /// Uses the same OK/ERR/EXC/UNDEF pattern as the other checkout results.
    /// </summary>
    public enum ResultatGetExpressCheckoutDetails
    {
      OK,
      ERR,
      EXC,
      UNDEF
    }

    /// <summary>
    /// Only METHOD and TOKEN are sent; the token is the one returned in
    /// SetExpressCheckoutResult.Token.
    /// </summary>
    public class GetExpressCheckoutDetailsData
    {
      private const string _method = "GetExpressCheckoutDetails";

      private string _token = "";
      public string Token
      {
        get { return _token; }
        set { _token = value; }
      }

      public GetExpressCheckoutDetailsData(string token)
      {
        Token = token;
      }

      /// <summary>
      /// Retourne les paramètres de la structure sous forme de NVPCodec
      /// </summary>
      /// <returns>Objet (NVPCodec)</returns>
      public NVPCodec GetParameters()
      {
        NVPCodec encoder = new NVPCodec();
        GetParameters(encoder);
        return encoder;
      }

      /// <summary>
      /// Encode les parametres pour la méthode GetExpressCheckoutDetails
      /// </summary>
      /// <param name="encoder"></param>
      /// <returns>Booleen</returns>
      public bool GetParameters(NVPCodec encoder)
      {
        // Returns false without writing when no codec is given, and true once both keys are set.
        if (encoder == null)
          return false;

        try
        {
          encoder["METHOD"] = _method;
          encoder["TOKEN"] = Token;

          return true;
        }
        catch (Exception exc)
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Unlike the other results, Token, PayerID and Custom are read from the reply instead of being
    /// passed in, and PayerID is what DoExpressCheckoutPaymentData needs next.
    /// </summary>
    public class GetExpressCheckoutDetailsResult : PayPalNVPRequestResult
    {
      public ResultatGetExpressCheckoutDetails Resultat
      {
        get { return _resultat; }
        set { _resultat = value; }
      }
      public string Token
      {
        get { return _token; }
        set { _token = value; }
      }
      public string PayerID
      {
        get { return _payerid; }
        set { _payerid = value; }
      }
      public string Custom
      {
        get { return _custom; }
        set { _custom = value; }
      }
      /// <summary>
      /// Exception reçu par le tryCatch durant l'utilisation de GetExpressCheckoutDetails
      /// </summary>
      public Exception Exception
      {
        get { return _exc; }
        set { _exc = value; }
      }

      ResultatGetExpressCheckoutDetails _resultat = ResultatGetExpressCheckoutDetails.UNDEF;
      string _token = "";
      string _payerid = "";
      string _custom = "";

      Exception _exc = null;

      public GetExpressCheckoutDetailsResult()
      { }
      public GetExpressCheckoutDetailsResult(ResultatGetExpressCheckoutDetails resultat)
        : this(resultat, null)
      {
      }

      /// <summary>
      /// Fills the fields from the codec for both OK and ERR results, so a key missing from an
      /// error reply sets that property to null, replacing the "" default.
      /// </summary>
      public GetExpressCheckoutDetailsResult(ResultatGetExpressCheckoutDetails resultat, NVPCodec data)
        : base(data)
      {
        Resultat = resultat;
        Token = GetData("TOKEN");
        PayerID = GetData("PAYERID");
        Custom = GetData("CUSTOM");
      }

      /// <summary>
      /// No codec is stored, so Token, PayerID and Custom keep their "" defaults.
      /// </summary>
      public GetExpressCheckoutDetailsResult(Exception Exc)
      {
        Resultat = ResultatGetExpressCheckoutDetails.EXC;
        Exception = Exc;
      }
    }

    /// <summary>
    /// Call the GetExpressCheckoutDetails method
    /// </summary>
    /// <param name="data">Data</param>
    /// <returns>Result</returns>
    public GetExpressCheckoutDetailsResult GetExpressCheckoutDetails(GetExpressCheckoutDetailsData data)
    {
      try
      {
        NVPCallerServices caller=PayPalAPIInitialize();

        // A null data argument throws here and is returned as an EXC result by the catch.
        NVPCodec encoder=data.GetParameters();
        return GetExpressCheckoutDetails(encoder);
      }
      catch (Exception exc)
      {
        GetExpressCheckoutDetailsResult res = new GetExpressCheckoutDetailsResult(exc);
        return res;
      }
    }

    /// <summary>
    /// Call the GetExpressCheckoutDetails method
    /// </summary>
    /// <param name="encoder">Data</param>
    /// <returns>Result</returns>
    public GetExpressCheckoutDetailsResult GetExpressCheckoutDetails(NVPCodec encoder)
    {
      try
      {
        // Runs the shared sequence of encode, call through Proxy, decode and ACK check, using the
        // current Profile.
        NVPCallerServices caller=PayPalAPIInitialize();

        string pStrrequestforNvp = encoder.Encode();
        string pStresponsenvp = caller.Call(pStrrequestforNvp, this.Proxy);

        NVPCodec decoder = new NVPCodec();
        decoder.Decode(pStresponsenvp);

        string strAck = decoder["ACK"];
        // Success and SuccessWithWarning both give OK; the result constructor then copies TOKEN,
        // PAYERID and CUSTOM from the decoder.
        if ((strAck != null) && ((strAck == "Success") || (strAck == "SuccessWithWarning")))
        {
          GetExpressCheckoutDetailsResult res = new GetExpressCheckoutDetailsResult(ResultatGetExpressCheckoutDetails.OK, decoder);
          return res;
        }

        // Any other ACK, including a missing one, gives ERR with the decoder attached for the
        // error properties.
        GetExpressCheckoutDetailsResult resErr = new GetExpressCheckoutDetailsResult(ResultatGetExpressCheckoutDetails.ERR, decoder);
        return resErr;
      }
      catch (Exception exc)
      {
        GetExpressCheckoutDetailsResult res = new GetExpressCheckoutDetailsResult(exc);
        return res;
      }
    }

		#endregion

		#region DoExpressCheckoutPayment

    /// <summary>
    /// Follows the OK/ERR/EXC/UNDEF pattern of the other checkout steps.
    /// </summary>
    public enum ResultatDoExpressCheckoutPayment
    {
      OK,
      ERR,
      EXC,
      UNDEF
    }

    /// <summary>
    /// Final step: combines the token and payer ID from the earlier steps with the amount to
    /// charge, always as a Sale.
    /// </summary>
    public class DoExpressCheckoutPaymentData
    {
      private const string _method = "DoExpressCheckoutPayment";
      private const string _paymentAction = "Sale";

      private string _token="";
      public string Token
      {
        get { return _token; }
        set { _token = value; }
      }

      private string _payerID="";
      public string PayerID
      {
        get { return _payerID; }
        set { _payerID = value; }
      }

      private double _amount;
      public double Amount
      {
        get { return _amount; }
        set { _amount = value; }
      }

      private string _currencyCode="EUR";
      public string CurrencyCode
      {
        get { return _currencyCode; }
        set { _currencyCode = value; }
      }

      private string _custom = "";
      private string _desc = "";

      public string Description
      {
        get { return _desc; }
        set { _desc = value; }
      }
      public string Custom
      {
        get { return _custom; }
        set { _custom = value; }
      }

      /// <summary>
      /// Fixes the currency at "EUR" when none is given.
      /// </summary>
      public DoExpressCheckoutPaymentData(string token, string payerId, double amount)
        : this(token, payerId, amount, "EUR")
      { }

      public DoExpressCheckoutPaymentData(string token, string payerId, double amount, string currencyCode)
      {
        Token = token;
        PayerID = payerId;
        Amount = amount;
        CurrencyCode = currencyCode;
      }

      /// <summary>
      /// Retourne les paramètres de la structure sous forme de NVPCodec
      /// </summary>
      /// <returns>Objet (NVPCodec)</returns>
      public NVPCodec GetParameters()
      {
        NVPCodec encoder = new NVPCodec();
        GetParameters(encoder);
        return encoder;
      }

      /// <summary>
      /// Encode les parametres pour la méthode DoExpressCheckoutPayment
      /// </summary>
      /// <param name="encoder"></param>
      /// <returns>Booleen</returns>
      public bool GetParameters(NVPCodec encoder)
      {
        if (encoder == null)
          return false;

        try
        {
          encoder["METHOD"] = _method;
          // TOKEN and PAYERID are written even when empty or null; only the currency, custom and
          // description keys are optional.
          encoder["TOKEN"] = Token;
          encoder["PAYMENTACTION"] = _paymentAction;
          encoder["PAYERID"] = PayerID;
          // Formatted like SetExpressCheckoutData.Amount: two decimals with a point, so 7 becomes
          // "7.00".
          encoder["AMT"] = Amount.ToString("0.00").Replace(",", ".");

          // Currency, custom text and description are each left out when null or empty.
          if ((CurrencyCode != null) && (CurrencyCode != ""))
            encoder["CURRENCYCODE"] = CurrencyCode;

          if ((Custom != null) && (Custom != ""))
            encoder["CUSTOM"] = Custom;

          if ((Description != null) && (Description != ""))
            encoder["DESC"] = Description;

          return true;
        }
        catch (Exception exc)
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Reads the payment outcome from the reply: token, transaction ID, status, currency and the
    /// amount and fee as numbers.
    /// </summary>
    public class DoExpressCheckoutPaymentResult : PayPalNVPRequestResult
    {
      public ResultatDoExpressCheckoutPayment Resultat
      {
        get { return _resultat; }
        set { _resultat = value; }
      }
      public string Token
      {
        get { return _token; }
        set { _token = value; }
      }
      public string TransactionID
      {
        get { return _transactionid; }
        set { _transactionid = value; }
      }
      private double _amount;
      public double Amount
      {
        get { return _amount; }
        set { _amount = value; }
      }
      private string _currencyCode;
      public string CurrencyCode
      {
        get { return _currencyCode; }
        set { _currencyCode = value; }
      }
      private double _feeamount;
      public double FeeAmount
      {
        get { return _feeamount; }
        set { _feeamount = value; }
      }
      private string _paymentStatus;
      public string PaymentStatus
      {
        get { return _paymentStatus; }
        set { _paymentStatus = value; }
      }
      private string _pendingReason;
      /// <summary>
      /// Exception reçu par le tryCatch durant l'utilisation de DoExpressCheckoutPayment
      /// </summary>
      public Exception Exception
      {
        get { return _exc; }
        set { _exc = value; }
      }

      ResultatDoExpressCheckoutPayment _resultat = ResultatDoExpressCheckoutPayment.UNDEF;
      string _token = "";
      string _transactionid = "";

      Exception _exc = null;

      public DoExpressCheckoutPaymentResult()
      { }

      public DoExpressCheckoutPaymentResult(ResultatDoExpressCheckoutPayment resultat)
        : this(resultat, null)
      {
      }

      /// <summary>
      /// Runs for OK and ERR results alike; on an error reply the fields read from absent keys
      /// become null, or 0.0 for the numeric ones.
      /// </summary>
      public DoExpressCheckoutPaymentResult(ResultatDoExpressCheckoutPayment resultat, NVPCodec data)
        : base(data)
      {
        Resultat = resultat;
        Token = GetData("TOKEN");
        TransactionID = GetData("TRANSACTIONID");
        PaymentStatus = GetData("PAYMENTSTATUS");
        // A value of -1.0 means the key was present but not parsable; 0.0 means it was absent.
        Amount = GetDataDouble("AMT");
        FeeAmount = GetDataDouble("FEEAMT");
        CurrencyCode = GetData("CURRENCYCODE");
      }

      /// <summary>
      /// No codec is stored, so Amount and FeeAmount stay 0.0, TransactionID stays "" and the other
      /// strings stay null.
      /// </summary>
      public DoExpressCheckoutPaymentResult(Exception Exc)
      {
        Resultat = ResultatDoExpressCheckoutPayment.EXC;
        Exception = Exc;
      }
    }

    /// <summary>
    /// Call the DoExpressCheckoutPayment method
    /// </summary>
    /// <param name="data">Data</param>
    /// <returns>Result</returns>
    public DoExpressCheckoutPaymentResult DoExpressCheckoutPayment(DoExpressCheckoutPaymentData data)
    {
      try
      {
        NVPCallerServices caller=PayPalAPIInitialize();

        // A null data argument throws here and comes back as an EXC result from the catch.
        NVPCodec encoder=data.GetParameters();

        return DoExpressCheckoutPayment(encoder);
      }
      catch (Exception exc)
      {
        DoExpressCheckoutPaymentResult res = new DoExpressCheckoutPaymentResult(exc);
        return res;
      }
    }

    /// <summary>
    /// Call the DoExpressCheckoutPayment method
    /// </summary>
    /// <param name="encoder">Data</param>
    /// <returns>Result</returns>
    public DoExpressCheckoutPaymentResult DoExpressCheckoutPayment(NVPCodec encoder)
    {
      try
      {
        // Uses the current Profile and Proxy, as do the other checkout calls.
        NVPCallerServices caller=PayPalAPIInitialize();

        string pStrrequestforNvp = encoder.Encode();
        string pStresponsenvp = caller.Call(pStrrequestforNvp, this.Proxy);

        NVPCodec decoder = new NVPCodec();
        decoder.Decode(pStresponsenvp);

        string strAck = decoder["ACK"];
        if ((strAck != null) && ((strAck == "Success") || (strAck == "SuccessWithWarning")))
        {
          DoExpressCheckoutPaymentResult res = new DoExpressCheckoutPaymentResult(ResultatDoExpressCheckoutPayment.OK, decoder);
          return res;
        }

        // Any ACK other than the two success values gives ERR, with the decoder kept for ErrorCode
        // and the messages.
        DoExpressCheckoutPaymentResult resErr = new DoExpressCheckoutPaymentResult(ResultatDoExpressCheckoutPayment.ERR, decoder);
        return resErr;
      }
      catch (Exception exc)
      {
        DoExpressCheckoutPaymentResult res = new DoExpressCheckoutPaymentResult(exc);
        return res;
      }
    }

    #endregion
	}
}
