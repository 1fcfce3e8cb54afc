using System.Runtime.CompilerServices;

// The inbound window shows the application texts held in these resources.
[assembly: InternalsVisibleTo("SsInboundUI")]
