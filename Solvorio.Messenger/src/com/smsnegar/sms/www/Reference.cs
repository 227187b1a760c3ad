/*
 * Declares 52 delegate types in the .NET event shape: an object sender plus an args object whose
 * type is the delegate's name with EventHandler swapped for EventArgs. Nothing here raises or
 * subscribes. A method matching one signature can be attached with += to an event of that type,
 * and several such methods run in attach order when the event fires. Twenty delegates carry an
 * Apikey prefix, and each mirrors one unprefixed delegate with the same remaining name; twelve
 * unprefixed ones have no Apikey twin. The GeneratedCode attribute on each only labels the
 * producing tool and changes no runtime behavior.
 */
namespace Solvorio.Messenger.com.smsnegar.sms.www
{
    /// <summary>
    /// Twin of ApikeyActivateCentralCompletedEventHandler; the two are distinct types, so an
    /// instance of one cannot be assigned to a variable of the other even though their shapes
    /// match.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ActivateCentralCompletedEventHandler(object sender, ActivateCentralCompletedEventArgs e);

    /// <summary>
    /// Apikey twin of ActivateCentralCompletedEventHandler; handlers receive sender typed as object
    /// and must cast it before using its members.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyActivateCentralCompletedEventHandler(object sender, ApikeyActivateCentralCompletedEventArgs e);

    /// <summary>
    /// The return type is void, so when several handlers are attached no value flows back; outcomes
    /// are read from the args object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyChangeReceiveNoCompletedEventHandler(object sender, ApikeyChangeReceiveNoCompletedEventArgs e);

    /// <summary>
    /// A delegate field with no handlers attached is null, so raising it needs a null check such as
    /// ?.Invoke.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyDeleteReceivedMessagesCompletedEventHandler(object sender, ApikeyDeleteReceivedMessagesCompletedEventArgs e);

    /// <summary>
    /// Twin of GetDeliveryCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetDeliveryCompletedEventHandler(object sender, ApikeyGetDeliveryCompletedEventArgs e);

    /// <summary>
    /// If one attached handler throws, handlers later in the invocation list do not run.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetDeliveryWithGetidCompletedEventHandler(object sender, ApikeyGetDeliveryWithGetidCompletedEventArgs e);

    /// <summary>
    /// Twin of GetMessageDelivery1to1CompletedEventHandler; the V2 pair below is a separate type
    /// with its own args.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetMessageDelivery1to1CompletedEventHandler(object sender, ApikeyGetMessageDelivery1to1CompletedEventArgs e);

    /// <summary>
    /// Distinct from the unsuffixed 1to1 handler, so a handler for an event of one type cannot be
    /// attached to an event of the other.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetMessageDelivery1to1V2CompletedEventHandler(object sender, ApikeyGetMessageDelivery1to1V2CompletedEventArgs e);

    /// <summary>
    /// Twin of GetNumberCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetNumberCompletedEventHandler(object sender, ApikeyGetNumberCompletedEventArgs e);

    /// <summary>
    /// Twin of GetReciveMessagein7arrayCompletedEventHandler; the spelling must match exactly,
    /// since C# names are case- and letter-sensitive.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetReciveMessagein7arrayCompletedEventHandler(object sender, ApikeyGetReciveMessagein7arrayCompletedEventArgs e);

    /// <summary>
    /// Twin of GetuserInfoCompletedEventHandler, not of GetuserInfooldCompletedEventHandler, which
    /// has no Apikey counterpart.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyGetuserInfoCompletedEventHandler(object sender, ApikeyGetuserInfoCompletedEventArgs e);

    /// <summary>
    /// Twin of ReceiveSmsCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyReceiveSmsCompletedEventHandler(object sender, ApikeyReceiveSmsCompletedEventArgs e);

    /// <summary>
    /// Twin of ReceivesmsLowLevelCompletedEventHandler; its lowercase s differs from the uppercase
    /// S in ApikeyReceiveSmsCompletedEventHandler just above.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyReceivesmsLowLevelCompletedEventHandler(object sender, ApikeyReceivesmsLowLevelCompletedEventArgs e);

    /// <summary>
    /// Twin of SENDVERIFICATIONCODECompletedEventHandler; the all-caps part must be written exactly
    /// as declared.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeySENDVERIFICATIONCODECompletedEventHandler(object sender, ApikeySENDVERIFICATIONCODECompletedEventArgs e);

    /// <summary>
    /// Twin of SantralConfigCompletedEventHandler; SantralDataCompletedEventHandler has no Apikey
    /// counterpart.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeySantralConfigCompletedEventHandler(object sender, ApikeySantralConfigCompletedEventArgs e);

    /// <summary>
    /// Twin of SendSms1To1CompletedEventHandler, with uppercase To, unlike the lowercase to in the
    /// 1to1 delivery handlers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeySendSms1To1CompletedEventHandler(object sender, ApikeySendSms1To1CompletedEventArgs e);

    /// <summary>
    /// Twin of SendSmsCompletedEventHandler; SendSmsShortCompletedEventHandler has no Apikey
    /// counterpart.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeySendSmsCompletedEventHandler(object sender, ApikeySendSmsCompletedEventArgs e);

    /// <summary>
    /// Twin of SendsmsphonebookCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeySendsmsphonebookCompletedEventHandler(object sender, ApikeySendsmsphonebookCompletedEventArgs e);

    /// <summary>
    /// Twin of addinphonebookCompletedEventHandler; a lowercase letter follows the prefix, so the
    /// name is ApikeyaddinphonebookCompletedEventHandler, not ApikeyAddinphonebook.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeyaddinphonebookCompletedEventHandler(object sender, ApikeyaddinphonebookCompletedEventArgs e);

    /// <summary>
    /// Twin of chargeuserCompletedEventHandler, lowercase after the prefix like the phonebook one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeychargeuserCompletedEventHandler(object sender, ApikeychargeuserCompletedEventArgs e);

    /// <summary>
    /// Twin of getMessageIds1to1CompletedEventHandler and the last Apikey delegate; those below
    /// carry no prefix.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ApikeygetMessageIds1to1CompletedEventHandler(object sender, ApikeygetMessageIds1to1CompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; any static or instance method returning void with parameters (object,
    /// ChangePasswordCompletedEventArgs) can be assigned to it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyChangeReceiveNoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ChangeReceiveNoCompletedEventHandler(object sender, ChangeReceiveNoCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; the name reads Deliver, not Delivery as in GetDeliveryCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void CheckDeliverFromServerCompletedEventHandler(object sender, CheckDeliverFromServerCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; a lambda such as (s, e) =&gt; ... converts to it, with e typed as
    /// CreateLinkLoginCompletedEventArgs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void CreateLinkLoginCompletedEventHandler(object sender, CreateLinkLoginCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyDeleteReceivedMessagesCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void DeleteReceivedMessagesCompletedEventHandler(object sender, DeleteReceivedMessagesCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; combining two instances with + yields a new delegate, since delegates are
    /// immutable.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ForgetPasswordCompletedEventHandler(object sender, ForgetPasswordCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GenerateApiKeyCompletedEventHandler(object sender, GenerateApiKeyCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetDeliveryCompletedEventHandler; removing a handler with -= drops
    /// only its last attached occurrence.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetDeliveryCompletedEventHandler(object sender, GetDeliveryCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetDeliveryWithGetidCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetDeliveryWithGetidCompletedEventHandler(object sender, GetDeliveryWithGetidCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetMessageDelivery1to1CompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetMessageDelivery1to1CompletedEventHandler(object sender, GetMessageDelivery1to1CompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetMessageDelivery1to1V2CompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetMessageDelivery1to1V2CompletedEventHandler(object sender, GetMessageDelivery1to1V2CompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetMessageLengthCompletedEventHandler(object sender, GetMessageLengthCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetNumberCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetNumberCompletedEventHandler(object sender, GetNumberCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetReciveMessagein7arrayCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetReciveMessagein7arrayCompletedEventHandler(object sender, GetReciveMessagein7arrayCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetUnicodeMessageCompletedEventHandler(object sender, GetUnicodeMessageCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyGetuserInfoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetuserInfoCompletedEventHandler(object sender, GetuserInfoCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; a distinct type from GetuserInfoCompletedEventHandler despite the shared
    /// stem.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void GetuserInfooldCompletedEventHandler(object sender, GetuserInfooldCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyReceiveSmsCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ReceiveSmsCompletedEventHandler(object sender, ReceiveSmsCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyReceivesmsLowLevelCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ReceivesmsLowLevelCompletedEventHandler(object sender, ReceivesmsLowLevelCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeySENDVERIFICATIONCODECompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SENDVERIFICATIONCODECompletedEventHandler(object sender, SENDVERIFICATIONCODECompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeySantralConfigCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SantralConfigCompletedEventHandler(object sender, SantralConfigCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SantralDataCompletedEventHandler(object sender, SantralDataCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeySendSms1To1CompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SendSms1To1CompletedEventHandler(object sender, SendSms1To1CompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeySendSmsCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SendSmsCompletedEventHandler(object sender, SendSmsCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SendSmsShortCompletedEventHandler(object sender, SendSmsShortCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeySendsmsphonebookCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void SendsmsphonebookCompletedEventHandler(object sender, SendsmsphonebookCompletedEventArgs e);

    /// <summary>
    /// No Apikey twin.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void ShowErrorCompletedEventHandler(object sender, ShowErrorCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeyaddinphonebookCompletedEventHandler; it starts lowercase, so it
    /// differs from any Addinphonebook spelling.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void addinphonebookCompletedEventHandler(object sender, addinphonebookCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeychargeuserCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void chargeuserCompletedEventHandler(object sender, chargeuserCompletedEventArgs e);

    /// <summary>
    /// Unprefixed twin of ApikeygetMessageIds1to1CompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void getMessageIds1to1CompletedEventHandler(object sender, getMessageIds1to1CompletedEventArgs e);

    /// <summary>
    /// No Apikey twin; the name starts lowercase and must be written exactly as declared.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void mehrafrazDeliveryCompletedEventHandler(object sender, mehrafrazDeliveryCompletedEventArgs e);
}
