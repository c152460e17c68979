using System;

namespace Lormemex.Cogs
{
/******************************************************************************/
/*!
   \file   ReadbackEventArgs.cs

   \brief  ReadbackEventArgs class
*/
/******************************************************************************/

public class ReadbackEventArgs : EventArgs
{
	/// <summary>
	/// Value is an unmanaged pointer stored as given. All three properties stay publicly settable
	/// after construction.
	/// </summary>
	public ReadbackEventArgs(string key,
							   IntPtr value,
							   int size)
	{
		Key = key;
		Value = value;
		Size = size;
	}
	#region ReadbackEventArgs Class public accessors

	public string Key   { get; set; }
	public IntPtr Value { get; set; }
	public Int32  Size  { get; set; }

	#endregion ReadbackEventArgs Class public accessors
};

/******************************************************************************/
// end of ReadbackEventArgs.cs
/******************************************************************************/
}
