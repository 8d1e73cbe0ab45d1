/*
 * Carries which controller raised a menu event, so handlers can pass it on to the screens they
 * open.
 */
using System;
using Microsoft.Xna.Framework;

namespace CALBERA
{
    class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;
        
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
