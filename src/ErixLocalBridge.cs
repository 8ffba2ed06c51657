/*
 * Routes requests that arrive as URLs to named message handlers and returns their results. Setup
 * stores the host application and fills a static name-to-handler table; HandleMessageFromErix then
 * cuts the JSON text out of the URL after LocalBridgeUrlPrefix, reads its Name and passes the
 * parsed object to the matching handler. Setup must run first, because handlers reach project and
 * sign-in state through LocalApp, which is null until then.
 */
using System;
using System.Collections.Generic;
using Velvario.MPPPCL.src.support.Tracking;
using GarnoRen.src.Messages;
using Newtonsoft.Json.Linq;

namespace GarnoRen.src
{
    public static class ErixLocalBridge
    {
        public static ILocalApp LocalApp { get; private set; } = null;
        public const string LocalBridgeUrlPrefix = "/Erix/Local/";

        /// <summary>
        /// Keyed by each handler's Name; only RegisterMessageHandler adds entries, and the first
        /// handler registered under a name wins.
        /// </summary>
        public static readonly Dictionary<string, ErixMessageHandler> m_MessageHandlers = new Dictionary<string, ErixMessageHandler>();

        public static void Setup(ILocalApp localApp)
        {
            try
            {
                LocalApp = localApp;

                RegisterMessageHandler(new HasProjectInfoSupport()); // application support messages
                RegisterMessageHandler(new IsProjectOpened());
                RegisterMessageHandler(new IsRiskManagementEnabled());
                RegisterMessageHandler(new IsSignedIn());
                RegisterMessageHandler(new GarnoRen.src.Messages.GetAnswer.GetAnswer()); // message messages
            }
            catch (Exception Ex)
            {
                // A throw from any constructor stops the remaining registrations, but handlers
                // added before it stay in the table and LocalApp is already set.
                Tracking.TrackError(Ex);
            }
        }

        public static bool IsLocalBridgeUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }
            return url.Contains(LocalBridgeUrlPrefix);
        }

        private static JObject ExtractMessageFromUrl(string url)
        {
            // this extract the JSON from the URL and creates
            // a valid JSON object
            var indexOf = url.IndexOf(LocalBridgeUrlPrefix);
            // A result of 0 also throws, so the prefix must follow at least one character; for
            // "x/Erix/Local/%7B%22Name%22%3A%22IsSignedIn%22%7D" the text after the prefix decodes
            // to {"Name":"IsSignedIn"}.
            if (indexOf <= 0)
            {
                throw new Exception();
            }
            indexOf = indexOf + LocalBridgeUrlPrefix.Length;
            return JObject.Parse(Uri.UnescapeDataString(url.Substring(indexOf)).Replace('+', ' '));
        }

        /// <summary>
        /// Returns null when Name is empty or unregistered, and also when the prefix is absent, the
        /// JSON is invalid, Name is missing or the handler throws, since every exception is tracked
        /// and swallowed here.
        /// </summary>
        public static ErixMessageHandler.MessageResult HandleMessageFromErix(string url)
        {
            try
            {
                var message = ExtractMessageFromUrl(url);
                var name = message["Name"].Value<string>();

                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                ErixMessageHandler messageHandler = null;
                if (!m_MessageHandlers.TryGetValue(name, out messageHandler))
                {
                    return null;
                }

                return messageHandler.Handle(message);
            }
            catch (Exception Ex)
            {
                Tracking.TrackError(Ex);
                return null;
            }
        }

        private static void RegisterMessageHandler(ErixMessageHandler messageHandler)
        {
            if (m_MessageHandlers.ContainsKey(messageHandler.Name))
            {
                return;
            }

            m_MessageHandlers.Add(messageHandler.Name, messageHandler);
        }
    }
}
