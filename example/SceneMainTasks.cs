/*
 * Adds Scene_Main's task list, level select and Challenge button to the canvas and main menu that
 * SceneMain made. It wires them to the XinShouEvent, which gets the task hints and the
 * level-select hint. The task button creates its rows on first use only. The Challenge button goes
 * through StartButtom to map "1004".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Scene_Main's task list (CreatTask, TaskInfoSet), level select (SetCheckpoint) and the
    // Challenge button (StartButtom: through the Loading scene to a map).
    public static class SceneMainTasks
    {
        public static void Build(GameObject canvas, GameObject mainPanel, XinShouEvent xinshou)
        {
            // 任务界面：行模板放在隐藏的Template下
            GameObject bg = Ui.Hidden(Ui.Make(canvas, "TaskPanel"));
            GameObject grid = Ui.Make(bg, "Grid");
            CreatTask creatTask = grid.AddComponent<CreatTask>();
            creatTask.bg = bg;
            creatTask.grid = grid;
            creatTask.xinshou = xinshou;
            // The row sits under the hidden Template. The row itself is active, but it is not seen
            // and its Awake waits until a copy is shown.
            GameObject row = Ui.Make(Ui.Hidden(Ui.Make(bg, "Template")), "TaskItem");
            TaskInfoSet info = row.AddComponent<TaskInfoSet>();
            info.name = Ui.Text(row, "Name");
            info.des = Ui.Text(row, "Des");
            info.fill = Ui.Make<Image>(row, "Fill");
            info.zuanNum = Ui.Text(row, "Zuan");
            info.goldNum = Ui.Text(row, "Gold");
            info.showNum = Ui.Text(row, "Num");
            info.state = Ui.Button(row, "State", info.OnButtomChangeState).GetComponent<Image>();
            creatTask.task = row;
            GameObject close = Ui.Button(bg, "Close", creatTask.CloseBg).gameObject;
            // These hints hang on the panel and its Close button, named by their child counts.
            xinshou.xinshou_15 = new[] { SceneMain.Guide(bg, "点击领取奖励"), SceneMain.Guide(bg, "完成的任务在最前面") };
            xinshou.xinshou_16 = new[] { SceneMain.Guide(close, "点击关闭"), SceneMain.Guide(bg, "回到主界面") };
            // 第一次打开时生成任务行
            Ui.Button(mainPanel, "you/Task", () =>
            {
                // Rows are made only while Grid has no children, so later opens only show the
                // panel and refresh it.
                if (grid.transform.childCount == 0) creatTask.CreatInit();
                creatTask.ShowBg();
                creatTask.SetTaskInfo();
            });

            // 选关界面：开始时显示，SetCheckpoint生成卡片后隐藏
            GameObject guanka = Ui.Make(canvas, "GuanKa");
            GameObject cards = Ui.Make(guanka, "Cards");
            SetCheckpoint checkpoint = cards.AddComponent<SetCheckpoint>();
            EnhanceScrollView view = cards.AddComponent<EnhanceScrollView>();
            view.dragEnhanceView = cards.AddComponent<UDragEnhanceView>();
            checkpoint.enhanceScrollView = view;
            // Resources.Load returns null when no such prefab exists.
            checkpoint.checkpointPrefab = Resources.Load<GameObject>("Prefabs/UI/Checkpoint");
            GameObject start = Ui.Button(guanka, "StartBtn", checkpoint.OnButtom).gameObject;
            Ui.Button(guanka, "CloseBtn", checkpoint.CloseCheckpoint);
            checkpoint.xinshou3 = new[] { SceneMain.Guide(guanka, "这是第一关"), SceneMain.Guide(start, "点击开始") };
            // 第18步的提示在主界面上（指向闯关），进入选关界面时隐藏
            checkpoint.xinshou18 = new[] { xinshou.mainGuides[18], xinshou.mainGuides[18] };
            xinshou.guanka = SceneMain.Guide(guanka, "第一次比赛");
            Ui.Button(mainPanel, "Career", checkpoint.UpdateInfo);

            StartButtom challenge = Ui.Make(mainPanel, "Challenge").AddComponent<StartButtom>();
            // No scene in Host's switch has this name, so loading it builds SceneRace with map
            // "1004".
            challenge.sceneName = "1004";
            Ui.Button(mainPanel, "Challenge", challenge.OnStartButtom);
        }
    }
}
