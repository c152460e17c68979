using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs
{
/******************************************************************************/
/*!
   \file   MaterialHandle.cs

   \brief  A handle to a graphics material

 */
/******************************************************************************/

public class MaterialHandle : ResourceHandle
{
}

/******************************************************************************/
// end of MaterialHandle.cs
/******************************************************************************/
}
