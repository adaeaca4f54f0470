using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Flycatcher
{
    /// <summary>
    /// Drives one menu screen and its choices, the sign gallery grid, level selection and the six
    /// animated menu bugs. The menu state is fixed when it is built, and each menu action is
    /// carried out by writing global.gameState.
    /// </summary>
    public class Menu
    {
        //static random number generator
        static Random random = new Random();


        //magic numbers
        int menuInitialWait = 20;
        /// <summary>
        /// Holding a direction repeats the move. The first repeat comes after menuInitialWait
        /// frames. After that the counter restarts at menuSecWait, so each later repeat comes after
        /// 20 - 15 = 5 more frames.
        /// </summary>
        int menuSecWait = 15;

        //Current game state that the menu will be loaded for
        public GameState gameState;

        //List to store the menu choices
        public List<MenuChoice> menuChoices;

        //Number for the selected menu choice
        public int currentSelection;

        //Number of frames the player has been pressing up in the menu
        int menuUp;

        //number for the currently selecte sign in the menu
        public int currentSign;

        //menu bug array
        public MenuBugs[] menuBugs;
        /// <summary>
        /// Frame counter that staggers the bug spawns in UpdateMenuBugs. It runs from 1 to 200 and
        /// then wraps to 0.
        /// </summary>
        int menuBugTimer;


        //Number of frames the player has been pressing down in the menu
        int menuDown;

        //Number of frames the player has been pressing right in the menu
        int menuRight;

        //Number of frames the player has been pressing left in the menu
        int menuLeft;


        //globals class
        public Global global;

        /// <summary>
        /// Adds the purchase entry to the main and pause menus. Choosing it only breaks out of the
        /// switch in MenuSelection.
        /// </summary>
        bool trialMode;



        //constructor
        public Menu(Global global, GameState gameState, bool trialMode)
        {
            //Set the loaded gamestate
            this.gameState = gameState;

            this.global = global;

            this.trialMode = trialMode;

            //Load the correct menu depending on gamesstate
            switch (gameState)
            {
                case GameState.MainMenu:

                    LoadMainMenu();

                    break;

                case GameState.Paused:

                    LoadPauseMenu();

                    break;

                // The options menu has the same choices whether it is opened from the game or from
                // the main menu. The two states differ only in where the rest of the program goes
                // back to.
                case GameState.OptionsGame:

                    LoadOptionsMenu();

                    break;

                case GameState.OptionsMenu:

                    LoadOptionsMenu();

                    break;

                case GameState.PlayingGame:

                    break;
            }



            //Start the selection at 0
            currentSelection = 0;
            // The splash-screen and playing states have no choices, so nothing is highlighted.
            if (menuChoices != null)
            {
                //set the first menu option to gold
                menuChoices[currentSelection].menuColour = Color.Yellow;
            }

            //make new bug array
            menuBugs = new MenuBugs[6];

            //generate menu bugs
            GenerateMenuBugs();

            //reset the menu bugs
            menuBugTimer = 0;
        }


        /// <summary>
        /// Method to load the main menu options
        /// </summary>
        private void LoadMainMenu()
        {
            //Initilaise menu choice list
            menuChoices = new List<MenuChoice>();

            //Add the menu options
            menuChoices.Add(new MenuChoice(MenuChoiceTypes.StartGame, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.ChooseLevel, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Options, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Signs, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.HighScores, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Credits, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.ExitGame, this));

            if (trialMode)
            {
                menuChoices.Add(new MenuChoice(MenuChoiceTypes.PurchaseGame, this));
            }
        }

        /// <summary>
        /// Method to load the pause menu options
        /// </summary>
        private void LoadPauseMenu()
        {
            //Initilaise menu choice list
            menuChoices = new List<MenuChoice>();

            //Add the menu options
            menuChoices.Add(new MenuChoice(MenuChoiceTypes.StartGame, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.RestartLevel, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Options, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Signs, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.ExitLevel, this));

            if (trialMode)
            {
                menuChoices.Add(new MenuChoice(MenuChoiceTypes.PurchaseGame, this));
            }
        }


        /// <summary>
        /// Method to load the Options menu
        /// </summary>
        private void LoadOptionsMenu()
        {
            //Initilaise menu choice list
            menuChoices = new List<MenuChoice>();

            //Add the menu options
            menuChoices.Add(new MenuChoice(MenuChoiceTypes.Music, this));

            menuChoices.Add(new MenuChoice(MenuChoiceTypes.SoundEffects, this));
        }



        /// <summary>
        /// Method to update the menu
        /// </summary>
        /// <param name="currentPadState"></param>
        /// <param name="previousPadState"></param>
        public void Update(GamePadState currentPadState, GamePadState previousPadState)
        {


            //Check if the player is trying to move down the menu, and they havent done it every frame
            if ((currentPadState.DPad.Down == ButtonState.Pressed && previousPadState.DPad.Down == ButtonState.Released) || (currentPadState.ThumbSticks.Left.Y < -0.4f && previousPadState.ThumbSticks.Left.Y >= -0.4f))
            {
                //if the player has tried to scroll down, set the previous selection back to no colour
                menuChoices[currentSelection].menuColour = Color.Transparent;

                //select the menu one down
                currentSelection++;
            }

            //Check if the player is trying to move up the menu, and they havent done it every frame
            if ((currentPadState.DPad.Up == ButtonState.Pressed && previousPadState.DPad.Up == ButtonState.Released) || (currentPadState.ThumbSticks.Left.Y > 0.4f && previousPadState.ThumbSticks.Left.Y <= 0.4f))
            {
                //if the player has tried to scroll up, set the previous selection back to no colour
                menuChoices[currentSelection].menuColour = Color.Transparent;

                //select the menu one up
                currentSelection--;
            }


            // This hold counter is also used by ChangeSign. Whichever screen is active owns it
            // while its button is held.
            if (currentPadState.DPad.Up == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.Y > 0.4f))
            {
                //if the player is holding up, record the frames they have been doing it for
                menuUp++;
            }
            else
            {
                //if the player isnt holding up, reset the amount of frames they have
                menuUp = 0;
            }

            //if the player has held up for long enough, scroll up the menu
            if (menuUp == menuInitialWait)
            {
                //if the player has tried to scroll up, set the previous selection back to no colour
                menuChoices[currentSelection].menuColour = Color.Transparent;

                //select the menu one up
                currentSelection--;

                //set the next wait time lower so it progresses faster
                menuUp = menuSecWait;
            }


            if (currentPadState.DPad.Down == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.Y < -0.4))
            {
                //if the player is holding down, record the frames they have been doing it for
                menuDown++;
            }
            else
            {
                //if the player isnt holding down, reset the amount of frames they have
                menuDown = 0;
            }

            //if the player has held down for long enough, scroll down the menu
            if (menuDown == menuInitialWait)
            {
                //if the player has tried to scroll down, set the previous selection back to no colour
                menuChoices[currentSelection].menuColour = Color.Transparent;

                //select the menu one down
                currentSelection++;

                //set the next wait time lower so it progresses faster
                menuDown = menuSecWait;
            }


            //make sure the menu doesnt wrp around the top or the botom
            currentSelection = MathHelper.Clamp(currentSelection, 0, menuChoices.Count - 1);
            // The clamp comes before this line, so the highlight always lands on a valid index,
            // even after a step past either end.
            menuChoices[currentSelection].menuColour = Color.Yellow;


            //if the player has selected an item, cevice what to do

            if (currentPadState.Buttons.A == ButtonState.Pressed && previousPadState.Buttons.A == ButtonState.Released || (currentPadState.Buttons.Start == ButtonState.Pressed && previousPadState.Buttons.Start == ButtonState.Released))
            {
                // A is matched on press only, so holding it down triggers the choice once. The A
                // test has no brackets, but && binds tighter than ||, so each button is still
                // checked as its own press.
                MenuSelection(menuChoices[currentSelection].menuType);
            }
        }

        /// <summary>
        /// method to change what happens on a menu selection
        /// </summary>
        /// <param name="menuchoiceType"></param>
        private void MenuSelection(MenuChoiceTypes menuchoiceType)
        {


            switch (menuchoiceType)
            {
                case MenuChoiceTypes.StartGame:

                    // One StartGame entry does two jobs. From the main menu it loads a new game.
                    // From the pause menu it resumes the game in progress.
                    if (gameState == GameState.MainMenu)
                    {
                        global.gameState = GameState.LoadGame;
                    }

                    if (gameState == GameState.Paused)
                    {
                        // All three music cues are resumed, so whichever track was paused starts
                        // again. The loop bound must match the size of musicCue.
                        for (int i = 0; i < 3; i++)
                        {
                            if (global.musicCue[i].IsPaused)
                            {
                                global.musicCue[i].Resume();
                            }
                        }

                        global.gameState = GameState.PlayingGame;
                    }

                    break;


                case MenuChoiceTypes.ExitGame:
                    global.gameState = GameState.ExitGame;

                    break;

                case MenuChoiceTypes.RestartLevel:
                    global.gameState = GameState.LoadGame;

                    break;
                case MenuChoiceTypes.PurchaseGame:

                    break;

                case MenuChoiceTypes.ExitLevel:

                    // The splash cue is played before the state change that returns to the main
                    // menu.
                    global.PlaySplash();
                    
                    global.gameState = GameState.LoadMainMenu;

                    break;

                case MenuChoiceTypes.HighScores:
                  
                    global.gameState = GameState.LoadScoreBoards;
                    
                    break;

                case MenuChoiceTypes.ChooseLevel:

                    global.gameState = GameState.ChooseLevelMenu;

                    break;

                case MenuChoiceTypes.Signs:

                    // This checks global.gameState, not the menu's own gameState. Any other
                    // current state leaves the selection with no effect.
                    if (global.gameState == GameState.MainMenu)
                    {
                        global.gameState = GameState.MenuSign;
                    }
                    else if (global.gameState == GameState.Paused)
                    {
                        global.gameState = GameState.PauseMenuSigns;
                    }

                    break;

                case MenuChoiceTypes.Options:

                    if (global.gameState == GameState.MainMenu)
                    {
                        global.gameState = GameState.LoadOptionsMenu;
                    }
                    else if (global.gameState == GameState.Paused)
                    {
                        global.gameState = GameState.LoadOptionsGame;
                    }

                    break;

                case MenuChoiceTypes.Credits:

                    global.gameState = GameState.Credits;

                    break;
            }
        }


        /// <summary>
        /// Method to update chich sign is displayed on the signs menu.
        /// </summary>
        /// <param name="currentPadState"></param>
        /// <param name="previousPadState"></param>
        public void ChangeSign(GamePadState currentPadState, GamePadState previousPadState)
        {
            //Check if the player is trying to move left through the signs, and they havent done it every frame
            if ((currentPadState.DPad.Left == ButtonState.Pressed && previousPadState.DPad.Left == ButtonState.Released) || (currentPadState.ThumbSticks.Left.X < -0.4f && previousPadState.ThumbSticks.Left.X >= -0.4f))
            {

                // The gallery is a 5 by 5 grid of 25 signs, indexed row by row. Left and right
                // step one sign and can cross into the next row. The clamp further down keeps the
                // index within 0 to 24.
                currentSign--;
            }

            //Check if the player is trying to move right through the signs, and they havent done it every frame
            if ((currentPadState.DPad.Right == ButtonState.Pressed && previousPadState.DPad.Right == ButtonState.Released) || (currentPadState.ThumbSticks.Left.X > 0.4f && previousPadState.ThumbSticks.Left.X <= 0.4f))
            {

                currentSign++;
            }

            if (currentPadState.DPad.Left == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.X < -0.4))
            {
                //if the player is holding left, record the frames they have been doing it for
                menuLeft++;
            }
            else
            {
                //if the player isnt holding left, reset the amount of frames they have
                menuLeft = 0;
            }

            if (currentPadState.DPad.Right == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.X > 0.4))
            {
                //if the player is holding right, record the frames they have been doing it for
                menuRight++;
            }
            else
            {
                //if the player isnt holding right, reset the amount of frames they have
                menuRight = 0;
            }
            //if the player has held left for long enough, move back a sign
            if (menuLeft == menuInitialWait)
            {
                //move current sign back
                currentSign--;

                //set the next wait time lower so it progresses faster
                menuLeft = menuSecWait;
            }

            //if the player has held right for long enough, move forward a sign
            if (menuRight == menuInitialWait)
            {
                //move current sign forward
                currentSign++;

                //set the next wait time lower so it progresses faster
                menuRight = menuSecWait;
            }



            //Check if the player is trying to move down the menu, and they havent done it every frame
            if ((currentPadState.DPad.Down == ButtonState.Pressed && previousPadState.DPad.Down == ButtonState.Released) || (currentPadState.ThumbSticks.Left.Y < -0.4f && previousPadState.ThumbSticks.Left.Y >= -0.4f))
            {
                // Down moves one row, which is 5 signs. It is refused on the last row, so the
                // column never changes by clamping. For example, from sign 22, 22 + 5 = 27 is not
                // below 25, so the move is ignored.
                if ((currentSign + 5 < 25))
                {
                    currentSign += 5;
                }
            }

            //Check if the player is trying to move up the menu, and they havent done it every frame
            if ((currentPadState.DPad.Up == ButtonState.Pressed && previousPadState.DPad.Up == ButtonState.Released) || (currentPadState.ThumbSticks.Left.Y > 0.4f && previousPadState.ThumbSticks.Left.Y <= 0.4f))
            {
                // Up is refused on the top row (signs 0 to 4) for the same reason.
                if (!(currentSign - 5 < 0))
                {
                    currentSign -= 5;
                }
            }

            if (currentPadState.DPad.Up == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.Y > 0.4f))
            {
                //if the player is holding up, record the frames they have been doing it for
                menuUp++;
            }
            else
            {
                //if the player isnt holding up, reset the amount of frames they have
                menuUp = 0;
            }

            //if the player has held up for long enough, moving the sign
            if (menuUp == menuInitialWait)
            {
                if (!(currentSign - 5 < 0))
                {
                    currentSign -= 5;
                }
                // Held up repeats at the same faster rate as the list menu.
                menuUp = menuSecWait;
            }


            if (currentPadState.DPad.Down == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.Y < -0.4))
            {
                //if the player is holding down, record the frames they have been doing it for
                menuDown++;
            }
            else
            {
                //if the player isnt holding down, reset the amount of frames they have
                menuDown = 0;
            }

            //if the player has held down for long enough, scroll down the menu
            if (menuDown == menuInitialWait)
            {
                if ((currentSign + 5 < 25))
                {
                    currentSign += 5;
                }

                //set the next wait time lower so it progresses faster
                menuDown = menuSecWait;
            }


            // Left and right presses can still push the index past either end, so the index is
            // clamped here.
            currentSign = MathHelper.Clamp(currentSign, 0, 24);

            // A opens the chosen sign only once it has been read in a level. An unread sign stays
            // closed.
            if (currentPadState.Buttons.A == ButtonState.Pressed && previousPadState.Buttons.A == ButtonState.Released && global.signPosts[currentSign].read)
            {
                if (global.gameState == GameState.MenuSign)
                {
                    global.gameState = GameState.MainMenuReadSigns;
                }
                if (global.gameState == GameState.PauseMenuSigns)
                {
                    global.gameState = GameState.PauseMenuReadSigns;
                }
            }

            //go back to the main menu
            if (currentPadState.Buttons.B == ButtonState.Pressed && previousPadState.Buttons.B == ButtonState.Released)
            {
                // B leaves the gallery for the screen it was opened from. Only the two gallery
                // states react.
                if (global.gameState == GameState.MenuSign)
                {
                    global.gameState = GameState.MainMenu;
                }

                if (global.gameState == GameState.PauseMenuSigns)
                {
                    global.gameState = GameState.Paused;
                }

            }
        }

        /// <summary>
        /// method to get a random integer between a given minimum and maximum number, inclusive of both numbers
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public int GetRandomInt(int min, int max)
        {
            // Random.Next excludes its upper bound, so 1 is added to make max inclusive. For
            // example, (1, 6) gives 1 to 6. All menus share one static generator, so bugs created
            // in the same frame still get different values.
            return random.Next(min, max + 1);
        }

        /// <summary>
        /// method to generate the six menu bug objects
        /// </summary>
        private void GenerateMenuBugs()
        {
            // The six bugs start dormant so the array never holds nulls before UpdateMenuBugs
            // activates them.
            for (int i = 0; i < 6; i++)
            {
                //generate an array of menubugs, set to dormant for now
                menuBugs[i] = new MenuBugs(this, false);
            }
        }

        /// <summary>
        /// method to update the menu bugs as needed
        /// </summary>
        public void UpdateMenuBugs()
        {
            menuBugTimer++;

            // A new active bug replaces one slot every 33 frames, at frames 1, 34, 67, 100, 133
            // and 166. The cycle then pauses until frame 200 and repeats.
            if (menuBugTimer == 1)
            {
                menuBugs[0]=new MenuBugs(this, true);
            }

            if (menuBugTimer == 34)
            {
                menuBugs[1] = new MenuBugs(this, true);
            }

            if (menuBugTimer == 67)
            {
                menuBugs[2] = new MenuBugs(this, true);
            }

            if (menuBugTimer == 100)
            {
                menuBugs[3] = new MenuBugs(this, true);
            }

            if (menuBugTimer == 133)
            {
                menuBugs[4] = new MenuBugs(this, true);
            }

            if (menuBugTimer == 166)
            {
                menuBugs[5] = new MenuBugs(this, true);
            }

            // Setting the timer to 0 makes the next frame 1 again, so slot 0 is renewed once every
            // 200 frames.
            if (menuBugTimer >= 200)
                menuBugTimer = 0;

            for (int i = 0; i < 6; i++)
            {
                menuBugs[i].UpdateMenuBugs();
            }
        }

        /// <summary>
        /// method to change which level is displayed on the level menu
        /// </summary>
        /// <param name="currentPadState"></param>
        /// <param name="previousPadState"></param>
        public void ChangeLevel(GamePadState currentPadState, GamePadState previousPadState)
        {
            //Check if the player is trying to move to the previous level, and they havent done it every frame
            if ((currentPadState.DPad.Left == ButtonState.Pressed && previousPadState.DPad.Left == ButtonState.Released) || (currentPadState.ThumbSticks.Left.X < -0.4f && previousPadState.ThumbSticks.Left.X >= -0.4f))
            {

                // levelNum is changed directly in Global, so the chosen level is already set when
                // this screen is left.
                global.levelNum--;
            }

            //Check if the player is trying to move to the next level, and they havent done it every frame
            if ((currentPadState.DPad.Right == ButtonState.Pressed && previousPadState.DPad.Right == ButtonState.Released) || (currentPadState.ThumbSticks.Left.X > 0.4f && previousPadState.ThumbSticks.Left.X <= 0.4f))
            {

                global.levelNum++;
            }

            if (currentPadState.DPad.Left == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.X < -0.4))
            {
                //if the player is holding left, record the frames they have been doing it for
                menuLeft++;
            }
            else
            {
                //if the player isnt holding left, reset the amount of frames they have
                menuLeft = 0;
            }

            if (currentPadState.DPad.Right == ButtonState.Pressed || (currentPadState.ThumbSticks.Left.X > 0.4))
            {
                //if the player is holding right, record the frames they have been doing it for
                menuRight++;
            }
            else
            {
                //if the player isnt holding right, reset the amount of frames they have
                menuRight = 0;
            }
            //if the player has held left for long enough, move back a level
            if (menuLeft == menuInitialWait)
            {
                //move current level back
                global.levelNum--;

                //set the next wait time lower so it progresses faster
                menuLeft = menuSecWait;
            }

            //if the player has held right for long enough, move forward a level
            if (menuRight == menuInitialWait)
            {
                //move current level forward
                global.levelNum++;

                //set the next wait time lower so it progresses faster
                menuRight = menuSecWait;
            }


            // Levels run from 1 up to the highest unlocked level. Presses beyond either end are
            // undone here.
            global.levelNum = MathHelper.Clamp(global.levelNum, 1, global.highestLevel);
        }
    }
}
