/*
 * Controls one falling enemy: the constructor places it at a random spot near the top and sets its
 * fall speed from the difficulty, Update moves it each frame, and Draw renders the current sprite.
 * Update drifts the enemy sideways around its starting X, holds it still while isfrozen is set,
 * and once it reaches the screen bottom switches to the grounded sprite, plays the landing sound
 * once and moves it toward targetPosition. All movement steps are per frame, not scaled by elapsed
 * time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace SInv
{
    class Enemy
    {
        /*
         * This enemy class contributes towards the play-screen and the gameplay. The enemy is dynamically created within a certain area and it falls from one during the battle between them and the player. it also contains the sound effects and the sprites for the enemies.
         */
        private static Random myrand = new Random();
        public Vector2 position, targetPosition, heading;
        public Rectangle bounds;
        public Texture2D sprite, defaultSprite, frozenSprite, groundedSprite;
        public bool isfrozen, isGrounded, groundPlay;
        public double frozenTime;
        private Vector2 origin;
        public Vector2 initialPosition;
        float RotationAngle, accel, wobble;
        int diff, freezeTime;
        private SoundEffect ground;

        public Enemy(Texture2D spr, int difficulty)
        {
            defaultSprite = spr;
            sprite = defaultSprite;
            // X keeps a 45-pixel margin from each side, matching the sideways drift limit, and Y
            // may start up to 200 pixels above the top of the screen.
            position = new Vector2(myrand.Next(45, (int)Game1.game.gameScreenSize.X - sprite.Width-45), myrand.Next(-200, (int)Game1.game.gameScreenSize.Y / 2));
            frozenSprite = Game1.game.Content.Load<Texture2D>("Enemy\\Frozenalien1");
            groundedSprite = Game1.game.Content.Load<Texture2D>("Enemy\\alien1ground");
            ground = Game1.game.Content.Load<SoundEffect>("Sounds\\ground");

            origin.X = sprite.Width / 2;
            origin.Y = sprite.Height / 2;
            initialPosition = position;
            
            // Next(-2, 2) excludes 2, so wobble is -0.4, -0.2, 0 or 0.2 pixels per frame, and a 0
            // is rerolled in Update.
            wobble = (float)(myrand.Next(-2, 2) / 5.0);

            diff = difficulty;
            // Fall step in pixels per frame, so difficulty 10 gives 0.22 + 0.11 = 0.33.
            accel = (float)(.22 + difficulty*.011);
            freezeTime = 2;
        }
        public void Update(GameTime gametime)
        {
            float seconds = (float)gametime.ElapsedGameTime.TotalSeconds;
            // Bounds use the position from before this frame's move.
            bounds = new Rectangle((int)position.X, (int)position.Y, sprite.Width, sprite.Height);

            if (diff > 14)
            {
                freezeTime = 4;
            }
            else
            {
                freezeTime = 2;
            }

            if (position.Y < (Game1.game.gameScreenSize.Y - sprite.Height))
            {
                position.Y = position.Y + accel;
            }
            else
            {
                position.Y = Game1.game.gameScreenSize.Y - sprite.Height;
            }

            if (wobble == 0 && !isfrozen)
            {
                wobble = (float)(myrand.Next(-2, 2) / 5.0);
            }
            position.X = position.X + wobble;
            // Drifting more than 45 pixels from the starting X flips the drift direction.
            if (Math.Abs(position.X - initialPosition.X) > 45)
            {
                wobble = (-wobble);
            }
            if (isfrozen)
            {
                RotationAngle = 0.0f;
                sprite = frozenSprite;
                accel = 0;
                wobble = 0;
                // frozenTime accumulates real seconds while frozen and is reset to 0 on thaw.
                frozenTime = frozenTime + gametime.ElapsedGameTime.TotalSeconds;
                // After freezeTime seconds (2, or 4 above difficulty 14) the enemy thaws and falls
                // at 0.22 pixels per frame.
                if (frozenTime >= freezeTime)
                {
                    RotationAngle += seconds;
                    frozenTime = 0;
                    isfrozen = false;
                    accel = .22f;
                    sprite = defaultSprite;
                }
            }

            // Reaching the bottom marks the enemy grounded, and accel then becomes a
            // 1-pixel-per-frame step toward the target.
            if (position.Y >= Game1.game.gameScreenSize.Y - sprite.Height)
            {
                isGrounded = true;
                accel = 1;
            }
            RotationAngle += (seconds);
            if (isGrounded == true)
            {
                // groundPlay makes the landing sound play only once per enemy.
                if(!groundPlay){
                    ground.Play(Game1.game.EffectSounds,0,0);
                    groundPlay = true;
                }
                sprite = groundedSprite;
                RotationAngle = 0.0f;
                heading = targetPosition - position;
                heading.Normalize();
                position += heading * accel;
            }

        }
        public void Draw(SpriteBatch spritebatch)
        {

            // The sprite rotates about its centre, drawn half a sprite in from position, so that it
            // covers bounds, which treat position as the top-left corner.
            spritebatch.Draw(sprite, position + origin, null, Color.White, RotationAngle, origin, 1.0f, SpriteEffects.None, 0.0f);
        }

    }
}
