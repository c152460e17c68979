using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs
{
/******************************************************************************/
/*!
   \file   MaterialInstanceHandle.cs

   \brief  A handle to a graphics material instance

 */
/******************************************************************************/

public class MaterialInstanceHandle : ResourceHandle
{
}

/******************************************************************************/
// end of MaterialInstanceHandle.cs
/******************************************************************************/
}
