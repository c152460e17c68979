using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs
{
/******************************************************************************/
/*!
   \file   TextureHandle.cs

   \brief  A handle to a GPU Texture

 */
/******************************************************************************/

public class TextureHandle : ResourceHandle
{
}

/******************************************************************************/
// end of TextureHandle.cs
/******************************************************************************/
}
