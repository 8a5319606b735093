// Stand-in for the Unity engine: the host builds the scenes' engine components with the same keys that prefabs give.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
