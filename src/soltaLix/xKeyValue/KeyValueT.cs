// [ Rule ] ================================
//           = Not for any implementation :
//             This file must contains only class def and method def
//           = Only KeyValue.cs can access this class
// =========================================
namespace soltaLix.xKeyValue
{
	using UnityEngine;
}
