// A namespace that Find and Replace's helpers name.
namespace Ixnenex.Common.Win32API { }
