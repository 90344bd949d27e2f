/*
 * Declares an empty class whose constructor does nothing and holds no state.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class loadfile {
		public loadfile() {
			
		}
	}
}
