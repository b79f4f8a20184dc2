/*
 * Empty common base that the message content types inherit from.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bellenex.Core.Models
{
    public abstract class MessageBase
    {
    }
}
