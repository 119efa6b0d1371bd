/*
 * Base for hostile mobs: it warns at wake-up when no attack animation is set, ages faster in
 * bright light, scores darker blocks higher for pathing, deals a fixed 3 damage, and spawns only
 * at light levels 1 to 8.
 */
using System.Linq;
using UnityEngine;

public abstract class EntityMob : Mob {
    protected override void AwakeInternal() {
        base.AwakeInternal();
        if (AttackAnimation == null || AttackAnimation.Count() == 0) {
            Logger.LogWarning(Logger.LogComponents.EntityMob, "Mob " + name + " has not attack animation");
        }
    }

    public override void OnLivingUpdate() {
        if (Model.GetLight() > 7) {
            // In light above 7 this adds 2 to Age on every update, before the base update runs.
            Age += 2;
        }

        base.OnLivingUpdate();
    }

    public override float GetBlockPathWeight(int x, int y, int z) {
        var data = Entity.Map.GetBlockData(x, y, z);
        // Brighter blocks get lower weights. Full sky light of 15 gives 0.5 - 15/15 = -0.5. A dark
        // block gives 0.5 - 1/15 ≈ 0.43, because the max floors the light at 1.
        return 0.5F - Mathf.Max(1, data.SkyLight + SunLightController.CurrentLightLevelOffset, data.BlockLight) / 15.0F;
    }

    public override void AttackEntityAsMob(Entity entity) {
        entity.DamageEntity(AttackPoints, this);
    }

    public override int AttackPoints {
        get { return 3; }
    }

    public override CreatureType CreatureType {
        get { return CreatureType.Monster; }
    }

    public override int GetMinRequiredSpawnLight() {
        return 1;
    }

    public override int GetMaxRequiredSpawnLight() {
        return 8;
    }
}
