/*
 * Builds Scene_Main in code. Four inactive roots (canvas, models, camera and the tutorial root)
 * get the main menu, the hidden garage, the garage models and the tutorial hints. Fields are
 * assigned by hand between the components, such as the garage controller's objects and the Prompt
 * shared by role and car info. The task list and level select are added by SceneMainTasks. All
 * four roots are activated together at the end, so every Awake sees a fully wired scene. Guide
 * makes hidden hint objects named by how many children their target already has.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Scene_Main: the main menu (MainPanel), the garage (OnButtonCar with Dian, UpdateDate,
    // CarInfo, RoleInfo, Prompt), the garage models (RoleInit), the tutorial (XinShouScripts),
    // the hidden test panel (Startpanel), and the task list and level select (SceneMainTasks).
    public static class SceneMain
    {
        public static void Build()
        {
            GameObject canvas = Ui.Root("MainCanvas");
            GameObject models = Ui.Root("models");
            GameObject camera = Ui.Root("Main Camera");
            GameObject xinshouRoot = Ui.Root("XinShouScripts");
            // The roots stay inactive until the last step, as Ui requires.
            camera.AddComponent<Camera>();

            // 主界面
            GameObject main = Ui.Make(canvas, "MainPanel");
            Ui.Text(main, "shang/Money/Gold/Gold_num");
            Ui.Button(main, "shang/Money/Add_gold");
            Ui.Text(main, "shang/Money/Zuan/Zuan_num");
            Ui.Button(main, "shang/Money/Add_zuan");
            // These buttons get no listener here. Some of them receive one further down, when
            // Ui.Button is called again on the same path.
            foreach (string b in new[] { "shezhi", "Shop", "Task", "Racing", "BattleDragon", "MoreGameBtn", "ComplaintsBtn", "ActivityWebBtn", "GiftPackageBtn" })
                Ui.Button(main, "you/" + b);
            Ui.Button(main, "Gou");
            Ui.Button(main, "YouBtn");
            Ui.Button(main, "YouBtn/ZuoBtn");
            Ui.Button(main, "Challenge");
            Ui.Button(main, "Career");
            main.AddComponent<MainPanel>();

            // 车库模型
            RoleInit roleInit = models.AddComponent<RoleInit>();
            GameObject roleModel = Ui.Make(models, "roleModel");
            // The role rests at 334 degrees, the angle the garage's spins stop at (332-335).
            roleModel.transform.localEulerAngles = new Vector3(0, 334, 0);
            GameObject carModel = Ui.Make(models, "carModel");
            roleInit.roleModels = new GameObject[6];
            roleInit.carModels = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Six of each, named 1001 to 1006. For example, i = 5 gives Role_1006 and
                // Car_1006, and index i holds id 1001 + i.
                roleInit.roleModels[i] = Ui.Make(roleModel, "Role_" + (1001 + i));
                roleInit.carModels[i] = Ui.Make(carModel, "Car_" + (1001 + i));
            }
            roleInit.gouButton = main.transform.Find("Gou").gameObject;
            models.transform.localRotation = Quaternion.Euler(0, 180, 0);

            // 车库界面
            GameObject cheku = Ui.Hidden(Ui.Make(canvas, "CheKu"));
            UpdateDate updateDate = cheku.AddComponent<UpdateDate>();
            // On the canvas, not on CheKu, so the garage controller is active while CheKu is
            // hidden.
            OnButtonCar garage = canvas.AddComponent<OnButtonCar>();
            updateDate.gold = Ui.Text(cheku, "top/Money/Gold");
            updateDate.zuan = Ui.Text(cheku, "top/Money/Zuan");
            Ui.Button(cheku, "top/Money/AddGold", updateDate.OnAddGoldButtom);
            Ui.Button(cheku, "top/Money/AddZuan", updateDate.OnAddZuanButtom);
            Ui.Button(cheku, "top/Back", garage.OnRetrunButtom);
            garage.saiche = Ui.Button(cheku, "top/Qiehuan", garage.OnButtonChoose);
            // The switch button's own Image is shared by the garage and UpdateDate.
            updateDate.saiche = garage.saiche.GetComponent<Image>();

            // Make adds the CanvasGroup in the same call, so it is present before Dian is added.
            GameObject dianObject = Ui.Make(cheku, "dian", typeof(CanvasGroup));
            Dian dian = dianObject.AddComponent<Dian>();
            dian.dian1 = Ui.Make<Image>(dianObject, "dian1");
            dian.dian2 = Ui.Make<Image>(dianObject, "dian2");
            dian.speed = 4;
            dian.alphaSpeed = 2;
            dian.canvasGroup = dianObject.GetComponent<CanvasGroup>();

            GameObject roleInfoObject = Ui.Make(cheku, "RoleInfo");
            RoleInfo roleInfo = roleInfoObject.AddComponent<RoleInfo>();
            roleInfo.roleName = Ui.Text(roleInfoObject, "Name");
            roleInfo.date = Ui.Text(roleInfoObject, "Des");
            roleInfo.tianFu = Ui.Text(roleInfoObject, "TianFu");
            roleInfo.RoleImage = Ui.Make<Image>(roleInfoObject, "RoleImage");

            GameObject carInfoObject = Ui.Make(cheku, "CarInfo");
            CarInfo carInfo = carInfoObject.AddComponent<CarInfo>();
            carInfo.carName = Ui.Text(carInfoObject, "Name");
            carInfo.carLv = Ui.Text(carInfoObject, "Lv");
            carInfo.scoend = Ui.Text(carInfoObject, "Score");
            carInfo.suDu = Ui.Text(carInfoObject, "Speed");
            carInfo.zuiGaoSuDuFill = Ui.Make<Image>(carInfoObject, "SpeedFill");
            carInfo.s = Ui.Text(carInfoObject, "Time");
            carInfo.xianzaiFill = Ui.Make<Image>(carInfoObject, "TimeFill");
            carInfo.nextFill = Ui.Make<Image>(carInfoObject, "NextTimeFill");
            dian.roleInfo = roleInfoObject;
            dian.carInfo = carInfoObject;

            // 底部：角色的出战/购买，车辆的出战/购买、升级、一键满级
            GameObject chuzhan = Ui.Make(cheku, "chuzhan");
            // The button's Image is what RoleInfo keeps, and the click goes to OnChuZhanButtom.
            roleInfo.chuzhan = Ui.Button(chuzhan, "Btn", roleInfo.OnChuZhanButtom).GetComponent<Image>();
            GameObject di = Ui.Make(cheku, "di");
            carInfo.chuzhan = Ui.Button(di, "ChuZhan/Btn", carInfo.OnChuZhanButtom).GetComponent<Image>();
            Ui.Button(di, "UpLv/Btn", carInfo.OnUpLvButtom);
            carInfo.gold = Ui.Text(di, "UpLv/Cost/Gold");
            Ui.Button(di, "MaxLv", carInfo.OnUpMaxLvButtom);

            // jueseYou is itself a button, with the Zuo button as its child.
            GameObject jueseYou = Ui.Button(cheku, "jueseYou", garage.OnYouButton).gameObject;
            Ui.Button(jueseYou, "Zuo", garage.OnZuoButtom);

            // One hidden Prompt serves both RoleInfo and CarInfo. Each side keeps a reference to
            // it, and it keeps one to each side.
            GameObject promptObject = Ui.Hidden(Ui.Make(cheku, "Prompt"));
            Prompt prompt = promptObject.AddComponent<Prompt>();
            prompt.info = Ui.Text(promptObject, "Info");
            prompt.roleInfo = roleInfo;
            prompt.carInfo = carInfo;
            Ui.Button(promptObject, "QueDing", prompt.OnQueDingButtom);
            Ui.Button(promptObject, "QuXiao", prompt.OnQuXiaoButtom);
            roleInfo.prompt = prompt;
            carInfo.prompt = prompt;

            // Ui.Button reuses the existing objects made above and only adds a listener. Each call
            // adds one more, so a repeated call would fire twice.
            Ui.Button(main, "you/Racing", garage.OnCarButton);
            Ui.Button(main, "you/BattleDragon", garage.OnZhanLongButton);
            Ui.Button(main, "YouBtn", () => roleInit.RoleChoose(2));
            // ZuoBtn is a child of YouBtn, but a click reaches only its target, so it calls
            // RoleChoose(1) alone.
            Ui.Button(main, "YouBtn/ZuoBtn", () => roleInit.RoleChoose(1));

            garage.shang = main.transform.Find("shang").gameObject;
            garage.you = main.transform.Find("you").gameObject;
            garage.zhuYouButton = main.transform.Find("YouBtn").gameObject;
            garage.zhuChallengeButton = main.transform.Find("Challenge").gameObject;
            garage.zhuCareerButton = main.transform.Find("Career").gameObject;
            garage.zhuGouButton = roleInit.gouButton;
            garage.models = models;
            garage.top = cheku.transform.Find("top").gameObject;
            garage.jueseYou = jueseYou;
            garage.chuzhan = chuzhan;
            garage.di = di;
            garage.dian = dianObject;
            garage.camera = camera;
            // These two offsets are given as constants here, for the camera and for the car model.
            garage.cameraEndMove = new Vector3(2, 1, -6);
            garage.carModel = carModel;
            garage.carEndMove = new Vector3(1.5f, 0, 0);
            garage.roleModel = roleModel;
            garage.updateDate = updateDate;
            updateDate.roleInfo = roleInfo;
            updateDate.carInfo = carInfo;
            roleInit.updateDate = updateDate;

            // 新手引导的提示
            XinShouEvent xinshou = xinshouRoot.AddComponent<XinShouEvent>();
            // Only slots 1, 10, 15, 16, 18 and 19 are filled. The other slots of the 20 stay null.
            xinshou.mainGuides = new GameObject[20];
            xinshou.mainGuides[1] = Guide(main, "Career", "点击闯关");
            xinshou.mainGuides[15] = Guide(main, "you/Task", "点击任务");
            xinshou.mainGuides[16] = Guide(main, "you/Task", "再次点击任务");
            xinshou.mainGuides[18] = Guide(main, "Career", "点击闯关开始比赛");
            xinshou.mainGuides[19] = Guide(main, "Career", "选择第二关");
            garage.xinshou = xinshou;
            // Five hints: two on the main menu, one on its right column, and two under the
            // garage's bottom bar.
            garage.xinshou_10 = new[] { Guide(main, "you/Racing", "点击赛车"), Guide(main, "shang", "这里是金币和钻石"), Guide(main, "you", "从这里进入车库"),
                Guide(di, "UpLv", "点击升级"), Guide(di, "UpLv/Cost", "升级需要金币") };
            // Slot 10 is the same object as the first garage hint, not a copy.
            xinshou.mainGuides[10] = garage.xinshou_10[0];
            garage.xinshou_12 = new[] { Guide(cheku, "top/Qiehuan", "点击切换到角色"), Guide(cheku, "top", "车辆和角色在这里切换") };
            garage.xinshou_13 = Guide(cheku, "top", "准备发车");
            // This looks up the hint just made under top by its name and turns it into the start
            // button. Top then holds Money, Back and Qiehuan, and xinshou_12's second hint is
            // XinShou_3, so this one is XinShou_4. It is clickable only while shown.
            Ui.Button(garage.top, garage.xinshou_13.name, garage.OnFaCheButtom);
            garage.xinshou_14 = new[] { Guide(cheku, "top/Back", "点击返回"), Guide(cheku, "top", "回到主界面") };
            // Reuses the two upgrade hints from xinshou_10, at indices 3 and 4.
            carInfo.xinshou11 = new[] { garage.xinshou_10[3], garage.xinshou_10[4] };
            carInfo.xinshou12 = garage.xinshou_12;

            // 隐藏的测试界面：按S显示每个礼包的按钮
            GameObject test = Ui.Make(canvas, "Startpanel");
            // Only one gift row is built here.
            GameObject child = Ui.Make(test, "GiftGroup/GiftChild0");
            Ui.Text(child, "ID");
            Ui.Button(child, "ImgBtn");
            Ui.Button(test, "TestGroup/ListBtn");
            test.AddComponent<Startpanel>();

            SceneMainTasks.Build(canvas, main, xinshou);

            // Activated in array order, so the camera and models wake before the canvas, and the
            // tutorial root wakes last.
            foreach (GameObject root in new[] { camera, models, canvas, xinshouRoot }) root.SetActive(true);
        }

        // A tutorial hint on the object it points at (or at path under it), hidden until its step.
        internal static GameObject Guide(GameObject parent, string path, string hint) => Guide(parent.transform.Find(path).gameObject, hint);

        /// <summary>
        /// The name comes from the child count, so hints on one object stay distinct. Career's
        /// hints become XinShou_0, XinShou_1 and XinShou_2. The hint is returned hidden.
        /// </summary>
        internal static GameObject Guide(GameObject at, string hint)
        {
            GameObject guide = Ui.Make(at, "XinShou_" + at.transform.childCount);
            Ui.Text(guide, "Hint", "引导: " + hint);
            return Ui.Hidden(guide);
        }
    }
}
