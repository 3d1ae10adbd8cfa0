using UnityEngine;
using UnityEngine.Events;
using System;

namespace UnityEvents
{
    /// <summary>
    /// Single-argument events; F passes one float, so a listener must take exactly one float to
    /// bind.
    /// </summary>
    [Serializable] public class F : UnityEvent<float> { }
    [Serializable] public class I : UnityEvent<int> { }
    [Serializable] public class S : UnityEvent<string> { }
    [Serializable] public class B : UnityEvent<bool> { }
    /// <summary>
    /// O uses System.Object while later names use object; both are the same type, so they accept
    /// the same listeners.
    /// </summary>
    [Serializable] public class O : UnityEvent<System.Object> { }

    /// <summary>
    /// Two-argument events that start with float; the first letter is the first parameter, so FI
    /// calls listeners as (float, int).
    /// </summary>
    [Serializable] public class FF : UnityEvent<float, float> { }
    [Serializable] public class FI : UnityEvent<float, int> { }
    [Serializable] public class FS : UnityEvent<float, string> { }
    [Serializable] public class FB : UnityEvent<float, bool> { }
    [Serializable] public class FO : UnityEvent<float, object> { }

    /// <summary>
    /// Pairs that start with int; II carries two ints, so Invoke(2, 5) passes 2 then 5.
    /// </summary>
    [Serializable] public class IF : UnityEvent<int, float> { }
    [Serializable] public class II : UnityEvent<int, int> { }
    [Serializable] public class IS : UnityEvent<int, string> { }
    [Serializable] public class IB : UnityEvent<int, bool> { }
    [Serializable] public class IO : UnityEvent<int, object> { }

    /// <summary>
    /// Pairs that start with string; SF and FS differ only in parameter order and cannot stand in
    /// for each other.
    /// </summary>
    [Serializable] public class SF : UnityEvent<string, float> { }
    [Serializable] public class SI : UnityEvent<string, int> { }
    [Serializable] public class SS : UnityEvent<string, string> { }
    [Serializable] public class SB : UnityEvent<string, bool> { }
    [Serializable] public class SO : UnityEvent<string, object> { }

    /// <summary>
    /// Pairs that start with bool; BS takes a bool and then a string.
    /// </summary>
    [Serializable] public class BF : UnityEvent<bool, float> { }
    [Serializable] public class BI : UnityEvent<bool, int> { }
    [Serializable] public class BS : UnityEvent<bool, string> { }
    [Serializable] public class BB : UnityEvent<bool, bool> { }
    [Serializable] public class BO : UnityEvent<bool, object> { }

    /// <summary>
    /// Pairs that start with object; OO accepts any two values and boxes value types such as int.
    /// </summary>
    [Serializable] public class OF : UnityEvent<object, float> { }
    [Serializable] public class OI : UnityEvent<object, int> { }
    [Serializable] public class OS : UnityEvent<object, string> { }
    [Serializable] public class OB : UnityEvent<object, bool> { }
    [Serializable] public class OO : UnityEvent<object, object> { }

    /// <summary>
    /// Three-argument events begin here; FFF passes three floats in order, so a listener needs
    /// three float parameters.
    /// </summary>
    [Serializable] public class FFF : UnityEvent<float, float, float> { }
    [Serializable] public class FFI : UnityEvent<float, float, int> { }
    [Serializable] public class FFS : UnityEvent<float, float, string> { }
    [Serializable] public class FFB : UnityEvent<float, float, bool> { }
    [Serializable] public class FFO : UnityEvent<float, float, object> { }

    /// <summary>
    /// float, int, then the type named by the last letter, so FIS is (float, int, string).
    /// </summary>
    [Serializable] public class FIF : UnityEvent<float, int, float> { }
    [Serializable] public class FII : UnityEvent<float, int, int> { }
    [Serializable] public class FIS : UnityEvent<float, int, string> { }
    [Serializable] public class FIB : UnityEvent<float, int, bool> { }
    [Serializable] public class FIO : UnityEvent<float, int, object> { }

    /// <summary>
    /// float, string, then the third type, so FSB passes (float, string, bool).
    /// </summary>
    [Serializable] public class FSF : UnityEvent<float, string, float> { }
    [Serializable] public class FSI : UnityEvent<float, string, int> { }
    [Serializable] public class FSS : UnityEvent<float, string, string> { }
    [Serializable] public class FSB : UnityEvent<float, string, bool> { }
    [Serializable] public class FSO : UnityEvent<float, string, object> { }

    /// <summary>
    /// float, bool, then the third type, so FBI passes (float, bool, int).
    /// </summary>
    [Serializable] public class FBF : UnityEvent<float, bool, float> { }
    [Serializable] public class FBI : UnityEvent<float, bool, int> { }
    [Serializable] public class FBS : UnityEvent<float, bool, string> { }
    [Serializable] public class FBB : UnityEvent<float, bool, bool> { }
    [Serializable] public class FBO : UnityEvent<float, bool, object> { }

    /// <summary>
    /// float, object, then the third type; the object slot takes any value.
    /// </summary>
    [Serializable] public class FOF : UnityEvent<float, object, float> { }
    [Serializable] public class FOI : UnityEvent<float, object, int> { }
    [Serializable] public class FOS : UnityEvent<float, object, string> { }
    [Serializable] public class FOB : UnityEvent<float, object, bool> { }
    [Serializable] public class FOO : UnityEvent<float, object, object> { }

    /// <summary>
    /// int, float, then the third type, so IFS passes (int, float, string).
    /// </summary>
    [Serializable] public class IFF : UnityEvent<int, float, float> { }
    [Serializable] public class IFI : UnityEvent<int, float, int> { }
    [Serializable] public class IFS : UnityEvent<int, float, string> { }
    [Serializable] public class IFB : UnityEvent<int, float, bool> { }
    [Serializable] public class IFO : UnityEvent<int, float, object> { }

    /// <summary>
    /// Triples that start with two ints; III passes three ints.
    /// </summary>
    [Serializable] public class IIF : UnityEvent<int, int, float> { }
    [Serializable] public class III : UnityEvent<int, int, int> { }
    [Serializable] public class IIS : UnityEvent<int, int, string> { }
    [Serializable] public class IIB : UnityEvent<int, int, bool> { }
    [Serializable] public class IIO : UnityEvent<int, int, object> { }

    /// <summary>
    /// int, string, then the third type, so ISS passes (int, string, string).
    /// </summary>
    [Serializable] public class ISF : UnityEvent<int, string, float> { }
    [Serializable] public class ISI : UnityEvent<int, string, int> { }
    [Serializable] public class ISS : UnityEvent<int, string, string> { }
    [Serializable] public class ISB : UnityEvent<int, string, bool> { }
    [Serializable] public class ISO : UnityEvent<int, string, object> { }

    /// <summary>
    /// int, bool, then the third type, so IBF passes (int, bool, float).
    /// </summary>
    [Serializable] public class IBF : UnityEvent<int, bool, float> { }
    [Serializable] public class IBI : UnityEvent<int, bool, int> { }
    [Serializable] public class IBS : UnityEvent<int, bool, string> { }
    [Serializable] public class IBB : UnityEvent<int, bool, bool> { }
    [Serializable] public class IBO : UnityEvent<int, bool, object> { }

    /// <summary>
    /// int, object, then the third type; IOO passes an int followed by two objects.
    /// </summary>
    [Serializable] public class IOF : UnityEvent<int, object, float> { }
    [Serializable] public class IOI : UnityEvent<int, object, int> { }
    [Serializable] public class IOS : UnityEvent<int, object, string> { }
    [Serializable] public class IOB : UnityEvent<int, object, bool> { }
    [Serializable] public class IOO : UnityEvent<int, object, object> { }

    /// <summary>
    /// string, float, then the third type, so SFI passes (string, float, int).
    /// </summary>
    [Serializable] public class SFF : UnityEvent<string, float, float> { }
    [Serializable] public class SFI : UnityEvent<string, float, int> { }
    [Serializable] public class SFS : UnityEvent<string, float, string> { }
    [Serializable] public class SFB : UnityEvent<string, float, bool> { }
    [Serializable] public class SFO : UnityEvent<string, float, object> { }

    /// <summary>
    /// string, int, then the third type; the event class SIS here is distinct from the SIS
    /// namespace that TempJewelSelectionManager imports.
    /// </summary>
    [Serializable] public class SIF : UnityEvent<string, int, float> { }
    [Serializable] public class SII : UnityEvent<string, int, int> { }
    [Serializable] public class SIS : UnityEvent<string, int, string> { }
    [Serializable] public class SIB : UnityEvent<string, int, bool> { }
    [Serializable] public class SIO : UnityEvent<string, int, object> { }

    /// <summary>
    /// Triples that start with two strings; SSS passes three strings.
    /// </summary>
    [Serializable] public class SSF : UnityEvent<string, string, float> { }
    [Serializable] public class SSI : UnityEvent<string, string, int> { }
    [Serializable] public class SSS : UnityEvent<string, string, string> { }
    [Serializable] public class SSB : UnityEvent<string, string, bool> { }
    [Serializable] public class SSO : UnityEvent<string, string, object> { }

    /// <summary>
    /// string, bool, then the third type, so SBO passes (string, bool, object).
    /// </summary>
    [Serializable] public class SBF : UnityEvent<string, bool, float> { }
    [Serializable] public class SBI : UnityEvent<string, bool, int> { }
    [Serializable] public class SBS : UnityEvent<string, bool, string> { }
    [Serializable] public class SBB : UnityEvent<string, bool, bool> { }
    [Serializable] public class SBO : UnityEvent<string, bool, object> { }

    /// <summary>
    /// string, object, then the third type, so SOF passes (string, object, float).
    /// </summary>
    [Serializable] public class SOF : UnityEvent<string, object, float> { }
    [Serializable] public class SOI : UnityEvent<string, object, int> { }
    [Serializable] public class SOS : UnityEvent<string, object, string> { }
    [Serializable] public class SOB : UnityEvent<string, object, bool> { }
    [Serializable] public class SOO : UnityEvent<string, object, object> { }

    /// <summary>
    /// bool, float, then the third type, so BFS passes (bool, float, string).
    /// </summary>
    [Serializable] public class BFF : UnityEvent<bool, float, float> { }
    [Serializable] public class BFI : UnityEvent<bool, float, int> { }
    [Serializable] public class BFS : UnityEvent<bool, float, string> { }
}
