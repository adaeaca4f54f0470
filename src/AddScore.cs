/*
 * A floating score that travels from where points were earned to the score display, and credits
 * them to the level only on arrival. The constructor fixes the direction and distance; each
 * UpdateScore call moves it 5 pixels and, once that distance is covered, updates the level's
 * scores and clears alive.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flycatcher
{
    public class AddScore
    {
        public Vector2 speed;
        public Vector2 position;
        public int score;
        int speedmult = 5;
        public Level level;
        public bool alive;
        int length;
        int currentdistance;
        public string scoreString;

        public AddScore(int score, Vector2 givenposition, Level level)
        {
            currentdistance = 0;
            this.level = level;

            this.score = score;

            // Re-expressed relative to the player, offset so that the player's own position maps
            // to (640, 400).
            position = new Vector2(givenposition.X - level.player.position.X + 640f, givenposition.Y - level.player.position.Y + 400f);

            speed = new Vector2(300 - position.X, 90 - position.Y);
            // Example: from (640, 400) the offset to (300, 90) is (-340, -310), length 460, so
            // arrival takes 92 updates.
            length = (int)speed.Length();
            speed.Normalize();
            speed *= speedmult;

            alive = true;

            scoreString = score.ToString();
        }

        public void UpdateScore()
        {
            position += speed;
            currentdistance += speedmult;

            if (currentdistance >= length)
            {

                level.score += score;
                level.scoreString = level.score.ToString();
                level.scorePlace = level.CentreText(level.scoreString, level.font2, new Vector2(320, 90));

                level.totalScore += score;

                // The total string only changes while it beats global.totalScore, but it is
                // re-centred every time.
                if (level.totalScore > level.global.totalScore)
                {
                    level.totalScoreString = level.totalScore.ToString();
                }

                level.totalScorePlace = level.CentreText(level.totalScoreString, level.font2, new Vector2(960, 90));

                alive = false;

            }

        }

    }
}
