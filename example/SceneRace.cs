/*
 * Builds a race scene from three inactive roots: the player's car with its hidden effect texts,
 * the level managers, and the canvas. Map "1003" gets only a pause button. Every other map gets
 * the full HUD with steering and item buttons and their counts. All three roots are activated
 * together at the end. CarView writes the car's heading into a text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // A level's scene (the maps Config/GuanKa names): the player's car, the level's managers and the
    // HUD: GamePanel, or the pause-only GamePauseButton on the second tutorial path (1003).
    public static class SceneRace
    {
        public static void Build(string map)
        {
            GameObject car = Ui.Root("PlayerCar");
            Player player = car.AddComponent<Player>();
            // Ui.Hidden returns the hidden object, so each effect is made, hidden and assigned in
            // one step.
            player.danqiEffect = Ui.Hidden(Ui.Text(car, "Danqi", "氮气加速中").gameObject);
            player.hudunEffect = Ui.Hidden(Ui.Text(car, "Hudun", "护盾中").gameObject);
            car.AddComponent<CarView>().heading = Ui.Text(car, "Heading");

            GameObject level = Ui.Root("GameManager");
            level.AddComponent<GameManager>()._PlayerCar = car;
            level.AddComponent<MobileControl>();
            level.AddComponent<ItemManager>().daodan = Ui.Hidden(Ui.Text(level, "Daodan", "导弹飞出").gameObject);

            GameObject canvas = Ui.Root("GameCanvas");
            if (map == "1003")
            {
                // The button is made at GamePauseButton/Button, and the component goes on its
                // parent, GamePauseButton.
                Ui.Button(canvas, "GamePauseButton/Button").transform.parent.gameObject.AddComponent<GamePauseButton>();
            }
            else
            {
                GameObject hud = Ui.Make(canvas, "GamePanel");
                foreach (string b in new[] { "Button", "Button_Left", "Button_Right", "Item_daodan", "Item_Danqi", "Item_HunDun" }) Ui.Button(hud, b);
                Ui.Text(hud, "Item_daodan/Imagenum/daodan_number");
                Ui.Text(hud, "Item_Danqi/Imagenum/danqi_number");
                Ui.Text(hud, "Item_HunDun/Imagenum/hundu_number");
                hud.AddComponent<GamePanel>();
            }
            foreach (GameObject root in new[] { car, level, canvas }) root.SetActive(true);
        }
    }

    // What the camera shows of the car: where it points.
    public class CarView : MonoBehaviour
    {
        public Text heading;

        /// <summary>
        /// Runs after the frame's updates, so it shows the heading the car ended the frame with.
        /// </summary>
        void LateUpdate()
        {
            float y = transform.eulerAngles.y;
            // Maps 0 to 360 onto -180 to 180. For example, y = 334 prints "车头 -26°", and y = 90
            // prints "车头 90°".
            heading.text = "车头 " + (y > 180 ? y - 360 : y).ToString("0") + "°";
        }
    }
}
