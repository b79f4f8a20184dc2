/*
 * Holds a display label paired with an argument string, with no behaviour of its own.
 */
using Newtonsoft.Json.Linq;

namespace GALVANIX.VirtualAssistant.Api.Models
{
    public class Action
    {
        public Action() { }
        public string Label { get; set; }
        public string Argument { get; set; }
    }
}
