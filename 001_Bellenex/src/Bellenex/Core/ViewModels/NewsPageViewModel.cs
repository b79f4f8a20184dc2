/*
 * Adds no members; busy state and services come from ViewModelBaseExt.
 */
namespace Bellenex.Core.ViewModels
{
    public sealed class NewsPageViewModel : ViewModelBaseExt
    {
    }
}
