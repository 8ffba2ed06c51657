/*
 * Base for handlers that answer a message with one yes/no value: Handle copies the message's Id
 * and pairs it with the subclass's GetFlagValue result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages
{
    public abstract class AbstractFlagMessageHandler : ErixMessageHandler
    {
        protected abstract bool GetFlagValue();

        public override MessageResult Handle(JObject message)
        {
            // A missing Id throws here; the bridge catches it and returns no result.
            return new FlagMessageResult(message["Id"].Value<string>(), GetFlagValue());
        }

        public class FlagMessageResult : MessageResult
        {
            public override string Id { get { return m_Id; } }
            private readonly string m_Id = null;
            private bool m_Value = false;

            public FlagMessageResult(string id, bool value)
            {
                m_Id = id;
                m_Value = value;
            }

            public override string ToJson()
            {
                // Value is sent as the string "true" or "false" rather than a JSON boolean, since
                // bool.ToString gives "True" or "False" before lowercasing.
                return JsonConvert.SerializeObject(new { Id = m_Id, Value = m_Value.ToString().ToLowerInvariant() }, Formatting.None, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            }
        }
    }
}
