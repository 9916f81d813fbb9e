// Stand-in assembly settings.
using System.Runtime.CompilerServices;

// The phone (stubs/Device) works the stand-in's controls as a user would: taps, dialogs, typing.
[assembly: InternalsVisibleTo("Device")]
