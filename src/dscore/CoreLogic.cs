/*
 * Holds the central game state: the entity registry keyed by id, the logged-in account, the login,
 * online battle and purchase managers, and the object shops. init registers the onLogin handler
 * before starting the managers. A successful login then creates game resources and the shops.
 * process is called repeatedly: about every 10 seconds it sweeps destroyed entities and saves the
 * account, and on every call it updates resources and drains both event queues. onDestroy tears
 * down the managers and the remaining entities.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace dscore
{
    public class CoreLogic
    {
        public GameResources gameResources;
        public readonly Dictionary<long, Base> entities = new Dictionary<long, Base>();
        public Account account;
        public LoginMgr loginMgr = new LoginMgr();
        public OnlineBattleMgr onlineBattleMgr = new OnlineBattleMgr();
        public PurchaseMgr purchaseMgr = new PurchaseMgr();
        public List<ObjShop> objShopList = new List<ObjShop>();

        public bool serverConnected { get { return loginMgr.serverConnected; } }

        public void init()
        {
            installEvents();

            this.loginMgr.Init();
            this.onlineBattleMgr.init();
            this.purchaseMgr.init();
        }

        void installEvents()
        {
            EventModule.registerOut("onLogin", this, "onLogin");
        }

        long lastCheckTime;

        /// <summary>
        /// lastCheckTime starts at 0, so the first sweep runs once more than 10 seconds have
        /// passed. For example, a sweep at 11 means the next one needs a time above 21.
        /// </summary>
        public void process()
        {
            long currTime = Time.time;

            if (currTime - lastCheckTime > 10)
            {
                lastCheckTime = currTime;
                removeDestroyedEntities();

                if (account != null)
                {
                    account.writeToDB();
                }
            }

            if (gameResources != null)
            {
                gameResources.Update();
            }

            EventModule.processInEvents();
            EventModule.processOutEvents();
        }

        void LoadAutoLoadEntities()
        {
        }

        /// <summary>
        /// On pause, schedules a local notification for each shop still inside its refresh span,
        /// timed at its last refresh plus OBJ_STORE_REFRESH_SPAN hours. Shops already past the span
        /// get none.
        /// </summary>
        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                TimeSpan refreshSpan = new TimeSpan(GlobalDefine.OBJ_STORE_REFRESH_SPAN, 0, 0);
                for (int i = 0; i < objShopList.Count; i++)
                {
                    if (System.DateTime.Now - objShopList[i].lastRefreshTime < refreshSpan)
                    {
                        NotificationPluginHelper.RegisterNotification(string.Empty, "Your objects market can be refresh now!", objShopList[i].lastRefreshTime + refreshSpan, false);
                    }
                }
            }
        }

        public void onDestroy()
        {
            loginMgr.onDestroy();
            onlineBattleMgr.onDestroy();
            purchaseMgr.onDestroy();

            foreach (KeyValuePair<long, Base> item in entities)
            {
                item.Value.onDestroy();
            }

            EventModule.deregisterOut(this);
        }

        public Base createEntity(string type, long accId, Dictionary<string, object> param = null)
        {
            string typeName = "dscore." + type;
            Base entity = (Base)GameUtilities.CreateInstance(typeName,param);
            entity.accId = accId;
            // Dictionary.Add throws if another entity already uses this id.
            entities.Add(entity.id, entity);
            return entity;
        }

        public void removeDestroyedEntities()
        {
            // Ids are collected first because removing entries from the dictionary while
            // enumerating it would throw.
            List<long> removeList = new List<long>();

            foreach (Base item in entities.Values)
            {
                if (item.isDestroyed)
                {
                    removeList.Add(item.id);
                }
            }

            foreach (long removeId in removeList)
            {
                entities[removeId].onDestroy();
                entities.Remove(removeId);
            }
        }

        public void onLogin(int retcode, Account account)
        {
            // Only a return code of 0 sets up the account, the resources and the three shops with
            // ids 1 to 3.
            if (retcode == 0)
            {
                this.account = account;

                gameResources = new GameResources();
                gameResources.Init();

                for (int i = 1; i <= 3; i++)
                {
                    ObjShop objshop = new ObjShop();
                    objshop.id = i;
                    objshop.Init();
                    objShopList.Add(objshop);
                }
            }
        }
    }
}
