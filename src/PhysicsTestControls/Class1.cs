/*
 * Empty class whose only member is a parameterless constructor.
 */
using Agilent.Physics;

namespace PhysicsTestControls
{
	public class Class1
	{
		
		public Class1()
		{
		}
	}
}
