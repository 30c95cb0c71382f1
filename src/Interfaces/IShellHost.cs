/*
 * Receives repaint and update requests; sender identifies who made the request.
 */
namespace Shell
{
	public interface IShellHost
	{
		void Repaint(object sender);
		void HandleUpdate(object sender);

	}
}
