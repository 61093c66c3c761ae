/*
 * Asks the social player manager to upload the database to the server, doing nothing unless both
 * the database controller and the social player manager instances exist.
 */
using ElneRex;
using ElneRex.FFSocial;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace ElneRex.Sync
{
    public class cDatabaseUpload : MonoBehaviour
    {
        public cDatabaseUpload()
        {

        }
        //Send database to server
        public void TriggerDatabaseUpload()
        {
            if (cFFDatabaseController.GetInstance() == null || cSocialPlayerManager.GetInstance() == null)
            {
                return;
            }

            cSocialPlayerManager.GetInstance().RequestDatabaseUpload();
        }

    }
}
