/*
 * Chase state for the chicken bot, which keeps KChaseBotState's behaviour unchanged.
 */
using UnityEngine;

public sealed class KChickenChaseState : KChaseBotState {

}
