/*
 * Adds a RemoteConfigType value, TypeAction, to the imported Action model.
 */
using GALVANIX.VirtualAssistant.Api.Models;
using Action = GALVANIX.VirtualAssistant.Api.Models.Action;

namespace Bellenex.Core.Models
{
    public class ActionDynamic : Action
    {
        public RemoteConfigType TypeAction { get; set; }
    }
}
