/*
 * Base effect run on a PandM; by default Action does nothing.
 */
namespace MyGame
{
	public class Modifier
	{
		public virtual void Action(PandM pandM)
		{
			
		}
	}
}
