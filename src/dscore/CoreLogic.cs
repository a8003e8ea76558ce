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

        public bool serverConected { get { return loginMgr.serverConnected; } }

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

        long checkTimer;

        public void process()
        {
            long currTime = ((long)Time.time);

            if (currTime - checkTimer > 10)
            {
                checkTimer = currTime;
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

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                TimeSpan oneDay = new TimeSpan(4, 0, 0);
                for (int i = 0; i < objShopList.Count; i++)
                {
                    if (System.DateTime.Now - objShopList[i].lastRefreshTime < oneDay)
                    {
                        NotificationPluginHelper.RegisterNotification(string.Empty, "Your objects market can be refresh now!", objShopList[i].lastRefreshTime + oneDay, false);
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
            entities.Add(entity.id, entity);
            return entity;
        }

        public void removeDestroyedEntities()
        {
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
