/*
 * Moves one decorative bug on the menu screen. The constructor takes a random start position and
 * speed from the menu's GetRandomInt and picks a type with a weighted roll. UpdateMenuBugs
 * advances a timer, resizes the bug from it, moves it with a small jitter and cycles its wing
 * frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher
{
    public class MenuBugs
    {
        public Vector2 speed;
        public Vector2 position;
        public float timer;
        public int wingrectNum;
        int wingrectCount;
        public float scale;
        public Menu menu;
        bool changed = false;
        public EnemyTypes enemyType;
        public bool alive;
        public MenuBugs(Menu menu, bool alive)
        {
            this.alive = alive;
            this.menu = menu;
            speed = new Vector2((menu.GetRandomInt(-20, 20) / 8), (menu.GetRandomInt(-20, 20) / 8));
            timer = -1;
            position = new Vector2(menu.GetRandomInt(0, 1280), menu.GetRandomInt(0, 700));
            GetBugType();
        }
        public void UpdateMenuBugs()
        {
            timer += 0.01f;
            // The changed flag limits the new heading to the single update where the timer first
            // reaches 0.
            if (timer >= 0 && !changed)
            {
                speed = new Vector2((menu.GetRandomInt(-20, 20) / 8), (menu.GetRandomInt(-20, 20) / 8));
                changed = true;
            }
            // The timer runs from -1 in steps of 0.01, so scale is 0 at the start, peaks at 1.5
            // when the timer hits 0 after 100 updates, and falls back to 0 after 200.
            scale = 1.5f - (timer * timer) * 1.5f;
            position += speed + new Vector2((menu.GetRandomInt(-5, 5) / 10.0f), (menu.GetRandomInt(-5, 5) / 10.0f));
            // The count reaches 1 on every call, so the wing frame advances each update and cycles
            // from 0 to 9.
            wingrectCount++;
            if (wingrectCount == 1)
            {
                wingrectNum++;
                wingrectCount = 0;
                if (wingrectNum == 10)
                {
                    wingrectNum = 0;
                }
            }
        }
        private void GetBugType()
        {
            // A roll up to 8 gives a fly, 9 a beetle and 10 a wasp; any other value keeps the enum
            // default.
            int typeNo = menu.GetRandomInt(0, 10);
            if (typeNo <= 8)
            {
                enemyType = EnemyTypes.Fly;
            }
            if (typeNo == 9)
            {
                enemyType = EnemyTypes.Beetle;
            }
            if (typeNo == 10)
            {
                enemyType = EnemyTypes.Wasp;
            }
        }
    }
}
