/*
 * Memberless record cue, so any two instances compare equal by value.
 */
using DrareRa.Core;

namespace DrareRa.ServiceList {

    public record DefaultCue : ICue {
    }
}
