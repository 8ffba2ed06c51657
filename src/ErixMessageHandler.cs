/*
 * Contract for bridge handlers: a lookup Name, Handle for the parsed message, and a result that
 * carries an Id and renders itself as JSON.
 */
using Newtonsoft.Json.Linq;

namespace GarnoRen.src
{
    public abstract class ErixMessageHandler
    {
        public abstract string Name { get; }

        public abstract MessageResult Handle(JObject message);

        public abstract class MessageResult
        {
            public abstract string Id { get; }

            public abstract string ToJson();
        }
    }
}
