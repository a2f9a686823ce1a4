using System;
using UnityEngine;

//Create Bit Mask that support custom enums
public class BitMaskAttribute : PropertyAttribute 
{
	public System.Type EnumType;
    /// <summary>
    /// EnumType names the enum whose values the mask field's flags stand for.
    /// </summary>
    public BitMaskAttribute( System.Type enumType ) 
    {
		EnumType = enumType;
	}
}
