/*
 * Collision-triggered tool that adds nothing to CollisionTriggerTool's behaviour.
 */
using UnityEngine;

public class MakeUpTool : CollisionTriggerTool {

   
   
}
