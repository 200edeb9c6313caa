"""Plain stand-in for the insurance platform."""
from core import Env, Fail

CODES = {}
