// Stand-in for namespaces of the maker's Valvitix.CommonClasses library that PCAT names in using
// directives only (no type of theirs is used). A namespace exists in an assembly only through a
// type, so each holds one empty internal class.

namespace Valvitix.CommonClasses.Json { internal static class Placeholder { } }

namespace Valvitix.CommonClasses.Messages { internal static class Placeholder { } }

namespace Valvitix.CommonClasses.Messages.ConnectValvitix.Commands.Gps { internal static class Placeholder { } }

namespace Valvitix.CommonClasses.Osprey.Definitions { internal static class Placeholder { } }

namespace Valvitix.CommonClasses.Services.BarcodeScanner { internal static class Placeholder { } }

namespace Valvitix.CommonClasses.SensorSchemaService { internal static class Placeholder { } }
