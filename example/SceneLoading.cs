using UnityEngine;

namespace Example
{
    // The "Loading" scene that StartButtom opens: LoadEvent's "liad" and the script that then
    // loads the scene StartButtom named.
    public static class SceneLoading
    {
        public static void Build()
        {
            GameObject root = Ui.Root("Loading");
            root.AddComponent<LoadEvent>().liad = Ui.Text(root, "liad", "加载中...").gameObject;
            root.AddComponent<LoadingScene>();
            root.SetActive(true);
        }
    }
}
