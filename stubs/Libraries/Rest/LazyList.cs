// Stand-in for Microsoft.Rest.LazyList<T> of the 1.x client runtime (absent from the served
// 2.3.x): the list the generated models start their collections with.
using System.Collections.Generic;

namespace Microsoft.Rest
{
    public class LazyList<T> : List<T>
    {
    }
}
