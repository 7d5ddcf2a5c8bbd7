/*
 * Declares an empty base class with only a parameterless constructor.
 */
namespace EOffice.Common
{
	public class BizObject
	{        
		public BizObject()
		{
		}
	}
}
