using UnityEngine;

namespace Example
{
    // Scene_Main's task list (CreatTask, TaskInfoSet) and level select (SetCheckpoint).
    public static class SceneMainTasks
    {
        public static void Build(GameObject canvas, GameObject mainPanel, XinShouEvent xinshou)
        {
            xinshou.xinshou_15 = new GameObject[0];
            xinshou.xinshou_16 = new GameObject[0];
            xinshou.guanka = Ui.Hidden(Ui.Make(canvas, "GuankaGuide"));
        }
    }
}
