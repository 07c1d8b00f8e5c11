/*
 * Declares the handler signature for path-change events, taking the sender and
 * PathChangedEventArgs.
 */
namespace torneTec.Veos.Common.Components.CompilerInstallationPathsEditor.Controls
{
    public delegate void PathChangedEventHandler(object sender, PathChangedEventArgs args);
}
