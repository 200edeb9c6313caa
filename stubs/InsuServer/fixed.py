"""Plain stand-in for the fixed-address services."""


def serve(srv, method, url, raw, headers):
    return 404, {"code": -1, "message": "todo"}, "application/json"
