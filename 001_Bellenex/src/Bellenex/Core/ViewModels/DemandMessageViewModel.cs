using Bellenex.Core.Models;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// An item of a demand's message list.
    /// </summary>
    public class DemandMessageViewModel
    {
        public DemandMessageViewModel(MessageViewModel message)
        {
            Message = message;
        }

        public MessageViewModel Message { get; }
    }
}
